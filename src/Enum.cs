/// <summary>
/// Enumerations shared across the program. All but EObject rely on implicit numbering from zero, so
/// inserting or reordering a member shifts the integer value of every later member, which matters
/// wherever a value is stored or cast to int.
/// </summary>
public enum EMode {
	NONE = 0,
	MONITOR,
	GAME_PONG,
	GAME_FIGHTER,
	GAME_SHURIKEN,
	GAME_MAZE,
	GAME_PUMP,
	GAME_DRONE,
	GAME_DRIVE,
	SIMULATION_MAZE,
	SIMULATION_LINE,
	SIMULATION_CLIFF,
	CONTROL_INPUT,
};

/// <summary>
/// EObject gives every member an explicit value, so its numbers stay fixed if members are
/// reordered.
/// </summary>
public enum EObject {
	NONE = 0,
	BOARD = 1,
	DRONE = 2,
	CAR = 3,
	BOWLINGPIN = 4,
	BALL = 5,
	CUBE = 6,
	CYLINDER = 7,
	CUBESLASH = 8,
	TIMER = 9
}

public enum ECellState {
	STANDBY=0,
	WORKING,
	ERROR
}

public enum EGameElement {
	NORMAL = 0,
	DESTINATION,
	DANGER,
	GOAL,
	OUT,
	POINTITEM,
	DESTROYITEM,
	RELOAD
}

public enum EDirection {
	FORWARD = 0,
	LEFT,
	LEFTTURN,
	LEFTTURN30,
	LEFTTURN60,
	LEFTTURN90,
	LEFTTURN120,
	LEFTTURN150,
	LEFTTURN180,
	RIGHT,
	RIGHTTURN,
	RIGHTTURN30,
	RIGHTTURN60,
	RIGHTTURN90,
	RIGHTTURN120,
	RIGHTTURN150,
	RIGHTTURN180
}

public enum ECompass {
	NORTH = 0,
	EAST,
	SOUTH,
	WEST
}

public enum ECross {
	C4 = 0,
	C3L,
	C3B,
	C3R,
	C3F,
	C2L,
	C2R,
	C2BL,
	C2BR
}

public enum ECliffMotion {
	FORWARD = 0,
	BACKLEFT,
	LEFTTURN,
	RIGHTTURN,
	BACKRIGHT
}

public enum ELineMove {
	FORWARD = 0,
	LEFTTURN,
	RIGHTTURN
}

public enum EAxis {
	X = 0,
	Y,
	Z
}

public enum ECAMMODE {
	ZOOM = 0,
	FIX,
	TRACE1,
	TRACE3,
	FREE
}
