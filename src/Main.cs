/*
 * Runs the robot app's top screen: it hooks the RobotConnector events, keeps the port popup and
 * the Connect/Disconnect buttons in step, and switches between the mode panels held in _goMode
 * (slots 0 to 11). Searching, connecting and disconnecting go through the connector, and its
 * callbacks refill the popup and swap the buttons back. _bProhibitionTime blocks Connect_Port from
 * the start of a search until shortly after its result is shown. Each Mode_ method closes one or
 * both dropdown groups, returns if that mode is already current, shows one panel, resets that
 * mode's script (for Monitor, _UIMINI) and sets the overlay panels the mode uses. Update closes
 * both dropdown groups after a left click below the top 70 pixels.
 */
using UnityEngine;

public class Main : MonoBehaviour {

	/// <summary>
	/// True while windowed at 1024x600; ChangeWindowFull flips it first and then picks the
	/// resolution from the new value.
	/// </summary>
	public bool bIsWindow = true;

	public	RobotConnector		_RobotConnector;

	public UIPopupList		_UIPortList;

	public UISprite			_UISprConnectBtn;

	public GameObject		_BtnConnect;

	public GameObject		_BtnDisconnect;

	/// <summary>
	/// Set by Search_Ports and cleared 0.1 s after OnSearchCompleted; while it is set, Connect_Port
	/// returns without connecting, so no connection starts from the list during a search.
	/// </summary>
	private bool			_bProhibitionTime;

	public GameObject		_goGrp_Game;

	public GameObject		_goGrp_Simulation;

	/// <summary>
	/// These flags mirror whether each dropdown group is shown; Category_Game and
	/// Category_Simulation toggle on them, and opening one group closes the other.
	/// </summary>
	private bool			_bIsOpen_GrpGame;

	private bool			_bIsOpen_GrpSimulation;

	public UIMINI			_UIMINI;

	public Game_Pong		_scrGamePong;

	public Game_Fighter		_scrGameFighter;

	public Game_Shuriken	_scrGameShuriken;

	public Game_Maze		_scrGame_Maze;

	public Game_Pump		_scrGame_Pump;

	public Game_Drone		_scrGame_Drone;

	public Game_Drive		_scrGame_Drive;

	public Simulation_Maze	_scrSimulation_Maze;

	public Simulation_Line	_scrSimulation_Line;

	public Simulation_Cliff	_scrSimulation_Cliff;

	public Control_Input	_scrControl_Input;

	/// <summary>
	/// Current mode; each Mode_ method compares against it first, so choosing the active mode again
	/// does not reset its game or simulation.
	/// </summary>
	public EMode			_eCurMode;

	/// <summary>
	/// Slot 0 is Monitor, 1 to 7 the games (Pong, Fighter, Shuriken, Maze, Pump, Drone, Drive), 8
	/// to 10 the simulations (Maze, Line, Cliff) and 11 Control Input. Every slot must be assigned,
	/// because the mode methods call SetActive on each element.
	/// </summary>
	public GameObject[]		_goMode = new GameObject[12];

	/// <summary>
	/// Overlay panels that the mode methods switch on or off: the Maze pair for the maze
	/// simulation, the Line trio for the line simulation, Cliff for the cliff simulation, and the
	/// Control set and bullet counter for Control Input.
	/// </summary>
	public GameObject		_goMazeUI_TL;

	public GameObject		_goMazeUI_TR;

	public GameObject		_goLineUI_TL;

	public GameObject		_goLineUI_TR;

	public GameObject		_goLineUI_BR;

	public GameObject		_goCliffUI_TL;

	public GameObject		_goControlUI_BR;

	public GameObject		_goControlUI_TL;

	public GameObject		_goControlUI_T;

	public GameObject		_goControlUI_TR;

	public GameObject		_goControlUI_C;

	public GameObject		_goTimerUI_C;

	public GameObject		_goBulletNumUI_BL;

	/// <summary>
	/// The Device Manager button; Start hides it on macOS and Linux players.
	/// </summary>
	public GameObject		_goBtnDeviceManager;

	public GameObject		_goGrpHideMenu;

	public bool				_bIsRunBoard;

	public int				_nConfirm_A0 = 512;

	public int				_nConfirm_A1 = 512;

	public int				_nConfirm_A2 = 512;

	public int				_nConfirm_A0_Before = 512;

	public int				_nConfirm_A1_Before = 512;

	public int				_nConfirm_A2_Before = 512;

	public int				_nConfirm_A0_Check;

	public int				_nConfirm_A1_Check;

	public int				_nConfirm_A2_Check;

	public int				_nAnalogValidCount;

	// ======================

	public GameObject		_goLoadSave;

	// ======================

	void Awake () {
		// The app starts windowed at 1024x600, which matches the initial bIsWindow of true.
		Screen.SetResolution(1024,600,false);
	}


	/// <summary>
	/// Toggles between a 1024x600 window and full screen at the display's current resolution.
	/// </summary>
	public void ChangeWindowFull() {
		bIsWindow = !(bIsWindow);
		if(bIsWindow) {
			Screen.SetResolution(1024,600,false);
		} else {
			Screen.SetResolution(Screen.currentResolution.width,Screen.currentResolution.height,true);
		}
	}

	public void DeviceManager () {

		// devmgmt.msc is the Windows Device Manager console, so it opens only where Windows is
		// present; Start hides the button on other desktop players.
		System.Diagnostics.Process.Start("devmgmt.msc");
	}

	void Start () {
	
		// The handlers are attached before the first search, so that search's completion reaches
		// OnSearchCompleted and fills the port list.
		_RobotConnector.OnConnected += OnConnected;
		_RobotConnector.OnConnectionFailed += OnConnectionFailed;
		_RobotConnector.OnDisconnected += OnDisconnected;
		_RobotConnector.OnSearchCompleted += OnSearchCompleted;
		
		Search_Ports();
		// Start in the disconnected state, with Connect shown and Disconnect hidden.
		ToggleConnectingUI(true);

		// If _eCurMode already equals MONITOR when Start runs, Mode_Monitor returns early and
		// leaves the mode panels as they were in the scene.
		Mode_Monitor();

		// The load/save panel stays hidden until Mode_Control_Input decides to show it.
		_goLoadSave.SetActive(false);

		switch(Application.platform){
		case RuntimePlatform.OSXDashboardPlayer:
		case RuntimePlatform.OSXEditor:
		case RuntimePlatform.OSXPlayer:
		case RuntimePlatform.LinuxPlayer:
			_goBtnDeviceManager.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// Connecting stays blocked until OnSearchCompleted has refreshed the list and its 0.1 s delay
	/// has passed.
	/// </summary>
	public void Search_Ports () {

		_bProhibitionTime = true;
		_RobotConnector.PortSearch();
	}

	/// <summary>
	/// Called through Invoke by its name string from OnSearchCompleted, so renaming it breaks that
	/// call without any compile error.
	/// </summary>
	void Clear_ProhibitionTime () {

		_bProhibitionTime = false;
	}
	public void Connect_Port () {

		// The menus close even when the guard below rejects the click.
		CloseCategory_Game();
		CloseCategory_Simulation();

		if(_bProhibitionTime) return;

		// Uses the selected popup entry; the empty entry added when no port was found stops the
		// attempt at the next check.
		_RobotConnector.portName = _UIPortList.value;

		if(_RobotConnector.portName == string.Empty) return;

		// Shows the Disconnect button before connecting, without waiting for OnConnected. On a
		// failed connection OnConnectionFailed swaps the buttons back.
		ToggleConnectingUI(false);
		_RobotConnector.Connect();
	}

	/// <summary>
	/// Disconnects, then rescans 0.2 s later so the popup lists the ports that are available once
	/// the link is dropped.
	/// </summary>
	public void Disconnect_Port () {

		CloseCategory_Game();
		CloseCategory_Simulation();

		_RobotConnector.Disconnect();
		// OnDisconnect() 함수 내부에서 포트탐색 수행

		Invoke("Search_Ports", 0.2f);

		// The buttons revert at once; OnDisconnected sets them the same way again when the
		// connector reports back.
		ToggleConnectingUI(true);
	}

	/// <summary>
	/// true shows Connect and hides Disconnect; false does the reverse.
	/// </summary>
	void ToggleConnectingUI (bool p_Con) {
		_BtnConnect.SetActive(p_Con);
		_BtnDisconnect.SetActive(!p_Con);
	}

	/// <summary>
	/// These three methods each open a fixed external web page in the system browser.
	/// </summary>
	public void WWW_TorteTix () {
		
		Application.OpenURL("http://www.vendor-home.example");
	}

	public void WWW_RokitArduino () {
		
		Application.OpenURL("http://board-community.example");
	}
	
	public void WWW_SyneTia () {

		Application.OpenURL("http://www.partner-store.example");
	}

	public void AppQuit () {

		Application.Quit();
	}
	// ===========================================

	public void Category_Game () {

		// Toggles on the stored flag rather than on the object's active state, so the two must
		// stay in step through the Open and Close methods.
		if(_bIsOpen_GrpGame){
			CloseCategory_Game();
		}
		else{
			OpenCategory_Game();
		}
	}

	public void OpenCategory_Game () {

		_bIsOpen_GrpGame = true;
		_goGrp_Game.SetActive(true);

		// Opening one category closes the other, so through these methods only one dropdown is
		// shown at a time.
		CloseCategory_Simulation();
	}

	public void CloseCategory_Game () {

		_bIsOpen_GrpGame = false;
		_goGrp_Game.SetActive(false);
		// Resets the group's local y to -30 and keeps its x, so the next time it opens it starts
		// from the same place.
		_goGrp_Game.transform.localPosition = new Vector3(_goGrp_Game.transform.localPosition.x, -30, 0);
	}

	public void Category_Simulation () {
		
		if(_bIsOpen_GrpSimulation){
			CloseCategory_Simulation();
		}
		else{
			OpenCategory_Simulation();
		}
	}

	public void OpenCategory_Simulation () {
		
		_bIsOpen_GrpSimulation = true;
		_goGrp_Simulation.SetActive(true);
		
		CloseCategory_Game();
	}
	
	public void CloseCategory_Simulation () {
		
		_bIsOpen_GrpSimulation = false;
		_goGrp_Simulation.SetActive(false);
		_goGrp_Simulation.transform.localPosition = new Vector3(_goGrp_Simulation.transform.localPosition.x, -30, 0);
	}

	// ===========================================
	public void Mode_Monitor () {

		// Monitor closes both dropdown groups, because it can be picked from outside either of
		// them.
		CloseCategory_Game();
		CloseCategory_Simulation();

		if(_eCurMode == EMode.MONITOR) return;
		_eCurMode = EMode.MONITOR;

		// Hides every mode panel, then shows slot 0.
		foreach(GameObject tpSub in _goMode) tpSub.SetActive(false);
		_goMode[0].SetActive(true);

		_goMazeUI_TL.SetActive(false);
		_goMazeUI_TR.SetActive(false);
		_goLineUI_TL.SetActive(false);
		_goLineUI_TR.SetActive(false);
		_goLineUI_BR.SetActive(false);
		_goCliffUI_TL.SetActive(false);
		_goControlUI_BR.SetActive(false);
		_goControlUI_TL.SetActive(false);
		_goControlUI_T.SetActive(false);
		_goControlUI_TR.SetActive(false);
		_goControlUI_C.SetActive(false);
		_goTimerUI_C.SetActive(false);
		_goBulletNumUI_BL.SetActive(false);

		// The _UIMINI.Reset call is the only reset Monitor performs; no game or simulation script
		// is reset here.
		_UIMINI.Reset();

		_goLoadSave.SetActive(false);
	}

	// ===========================================

	public void Mode_Game_Pong () {

		// Game modes close only the Game group; the Simulation group is left as it is.
		CloseCategory_Game();

		// Choosing Pong while it is already running returns here, so GameReset is skipped and the
		// score is kept.
		if(_eCurMode == EMode.GAME_PONG) return;
		_eCurMode = EMode.GAME_PONG;

		foreach(GameObject tpSub in _goMode) tpSub.SetActive(false);
		_goMode[1].SetActive(true);

		// Resets the game after its panel is active; Pong uses no overlay panels, so all of them
		// are hidden below.
		_scrGamePong.GameReset();

		_goMazeUI_TL.SetActive(false);
		_goMazeUI_TR.SetActive(false);
		_goLineUI_TL.SetActive(false);
		_goLineUI_TR.SetActive(false);
		_goLineUI_BR.SetActive(false);
		_goCliffUI_TL.SetActive(false);
		_goControlUI_BR.SetActive(false);
		_goControlUI_TL.SetActive(false);
		_goControlUI_T.SetActive(false);
		_goControlUI_TR.SetActive(false);
		_goControlUI_C.SetActive(false);
		_goTimerUI_C.SetActive(false);
		_goBulletNumUI_BL.SetActive(false);

		_goLoadSave.SetActive(false);
	}

	public void Mode_Game_Fighter () {

		CloseCategory_Game();
		
		if(_eCurMode == EMode.GAME_FIGHTER) return;
		_eCurMode = EMode.GAME_FIGHTER;
		
		foreach(GameObject tpSub in _goMode) tpSub.SetActive(false);
		// Same pattern as Pong, using panel slot 2 and the Fighter script.
		_goMode[2].SetActive(true);
		
		_scrGameFighter.GameReset();
		
		_goMazeUI_TL.SetActive(false);
		_goMazeUI_TR.SetActive(false);
		_goLineUI_TL.SetActive(false);
		_goLineUI_TR.SetActive(false);
		_goLineUI_BR.SetActive(false);
		_goCliffUI_TL.SetActive(false);
		_goControlUI_BR.SetActive(false);
		_goControlUI_TL.SetActive(false);
		_goControlUI_T.SetActive(false);
		_goControlUI_TR.SetActive(false);
		_goControlUI_C.SetActive(false);
		_goTimerUI_C.SetActive(false);
		_goBulletNumUI_BL.SetActive(false);

		_goLoadSave.SetActive(false);
	}

	public void Mode_Game_Shuriken () {

		CloseCategory_Game();
		
		if(_eCurMode == EMode.GAME_SHURIKEN) return;
		_eCurMode = EMode.GAME_SHURIKEN;
		
		foreach(GameObject tpSub in _goMode) tpSub.SetActive(false);
		// Slot 3 is Shuriken; it also shows no overlays.
		_goMode[3].SetActive(true);
		
		_scrGameShuriken.GameReset();

		_goMazeUI_TL.SetActive(false);
		_goMazeUI_TR.SetActive(false);
		_goLineUI_TL.SetActive(false);
		_goLineUI_TR.SetActive(false);
		_goLineUI_BR.SetActive(false);
		_goCliffUI_TL.SetActive(false);
		_goControlUI_BR.SetActive(false);
		_goControlUI_TL.SetActive(false);
		_goControlUI_T.SetActive(false);
		_goControlUI_TR.SetActive(false);
		_goControlUI_C.SetActive(false);
		_goTimerUI_C.SetActive(false);
		_goBulletNumUI_BL.SetActive(false);

		_goLoadSave.SetActive(false);
	}

	public void Mode_Game_Maze () {

		CloseCategory_Game();
		
		if(_eCurMode == EMode.GAME_MAZE) return;
		_eCurMode = EMode.GAME_MAZE;
		
		foreach(GameObject tpSub in _goMode) tpSub.SetActive(false);
		// Slot 4 is the Maze game; it has no overlays, unlike the maze simulation in slot 8.
		_goMode[4].SetActive(true);
		
		_scrGame_Maze.GameReset();
		
		_goMazeUI_TL.SetActive(false);
		_goMazeUI_TR.SetActive(false);
		_goLineUI_TL.SetActive(false);
		_goLineUI_TR.SetActive(false);
		_goLineUI_BR.SetActive(false);
		_goCliffUI_TL.SetActive(false);
		_goControlUI_BR.SetActive(false);
		_goControlUI_TL.SetActive(false);
		_goControlUI_T.SetActive(false);
		_goControlUI_TR.SetActive(false);
		_goControlUI_C.SetActive(false);
		_goTimerUI_C.SetActive(false);
		_goBulletNumUI_BL.SetActive(false);

		_goLoadSave.SetActive(false);
	}

	public void Mode_Game_Pump () {

		CloseCategory_Game();
		
		if(_eCurMode == EMode.GAME_PUMP) return;
		_eCurMode = EMode.GAME_PUMP;
		
		foreach(GameObject tpSub in _goMode) tpSub.SetActive(false);
		// Slot 5 is Pump.
		_goMode[5].SetActive(true);
		
		_scrGame_Pump.GameReset();
		
		_goMazeUI_TL.SetActive(false);
		_goMazeUI_TR.SetActive(false);
		_goLineUI_TL.SetActive(false);
		_goLineUI_TR.SetActive(false);
		_goLineUI_BR.SetActive(false);
		_goCliffUI_TL.SetActive(false);
		_goControlUI_BR.SetActive(false);
		_goControlUI_TL.SetActive(false);
		_goControlUI_T.SetActive(false);
		_goControlUI_TR.SetActive(false);
		_goControlUI_C.SetActive(false);
		_goTimerUI_C.SetActive(false);
		_goBulletNumUI_BL.SetActive(false);

		_goLoadSave.SetActive(false);
	}

	public void Mode_Game_Drone () {

		CloseCategory_Game();
		
		if(_eCurMode == EMode.GAME_DRONE) return;
		_eCurMode = EMode.GAME_DRONE;
		
		foreach(GameObject tpSub in _goMode) tpSub.SetActive(false);
		// Slot 6 is the Drone game, which is separate from the drone used in Control Input.
		_goMode[6].SetActive(true);
		
		_scrGame_Drone.GameReset();
		
		_goMazeUI_TL.SetActive(false);
		_goMazeUI_TR.SetActive(false);
		_goLineUI_TL.SetActive(false);
		_goLineUI_TR.SetActive(false);
		_goLineUI_BR.SetActive(false);
		_goCliffUI_TL.SetActive(false);
		_goControlUI_BR.SetActive(false);
		_goControlUI_TL.SetActive(false);
		_goControlUI_T.SetActive(false);
		_goControlUI_TR.SetActive(false);
		_goControlUI_C.SetActive(false);
		_goTimerUI_C.SetActive(false);
		_goBulletNumUI_BL.SetActive(false);

		_goLoadSave.SetActive(false);
	}

	public void Mode_Game_Drive () {

		CloseCategory_Game();
		
		if(_eCurMode == EMode.GAME_DRIVE) return;
		_eCurMode = EMode.GAME_DRIVE;
		
		foreach(GameObject tpSub in _goMode) tpSub.SetActive(false);
		// Slot 7 is Drive; MiniGame_CarCol reports car hits to this script.
		_goMode[7].SetActive(true);
		
		_scrGame_Drive.GameReset();
		
		_goMazeUI_TL.SetActive(false);
		_goMazeUI_TR.SetActive(false);
		_goLineUI_TL.SetActive(false);
		_goLineUI_TR.SetActive(false);
		_goLineUI_BR.SetActive(false);
		_goCliffUI_TL.SetActive(false);
		_goControlUI_BR.SetActive(false);
		_goControlUI_TL.SetActive(false);
		_goControlUI_T.SetActive(false);
		_goControlUI_TR.SetActive(false);
		_goControlUI_C.SetActive(false);
		_goTimerUI_C.SetActive(false);
		_goBulletNumUI_BL.SetActive(false);

		_goLoadSave.SetActive(false);
	}
	// ===========================================

	public void Mode_Simulation_Maze () {

		// Simulation modes close only the Simulation group.
		CloseCategory_Simulation();
		
		if(_eCurMode == EMode.SIMULATION_MAZE) return;
		_eCurMode = EMode.SIMULATION_MAZE;
		
		foreach(GameObject tpSub in _goMode) tpSub.SetActive(false);
		_goMode[8].SetActive(true);
		
		_scrSimulation_Maze.GameReset();
		
		// The maze simulation is the only mode that shows the two Maze overlays.
		_goMazeUI_TL.SetActive(true);
		_goMazeUI_TR.SetActive(true);
		_goLineUI_TL.SetActive(false);
		_goLineUI_TR.SetActive(false);
		_goLineUI_BR.SetActive(false);
		_goCliffUI_TL.SetActive(false);
		_goControlUI_BR.SetActive(false);
		_goControlUI_TL.SetActive(false);
		_goControlUI_T.SetActive(false);
		_goControlUI_TR.SetActive(false);
		_goControlUI_C.SetActive(false);
		_goTimerUI_C.SetActive(false);
		_goBulletNumUI_BL.SetActive(false);

		_goLoadSave.SetActive(false);
	}

	public void Mode_Simulation_Line () {

		CloseCategory_Simulation();
		
		if(_eCurMode == EMode.SIMULATION_LINE) return;
		_eCurMode = EMode.SIMULATION_LINE;
		
		foreach(GameObject tpSub in _goMode) tpSub.SetActive(false);
		_goMode[9].SetActive(true);
		
		_scrSimulation_Line.GameReset();
		
		_goMazeUI_TL.SetActive(false);
		_goMazeUI_TR.SetActive(false);
		// The line simulation shows all three Line overlays: top left, top right and bottom right.
		_goLineUI_TL.SetActive(true);
		_goLineUI_TR.SetActive(true);
		_goLineUI_BR.SetActive(true);
		_goCliffUI_TL.SetActive(false);
		_goControlUI_BR.SetActive(false);
		_goControlUI_TL.SetActive(false);
		_goControlUI_T.SetActive(false);
		_goControlUI_TR.SetActive(false);
		_goControlUI_C.SetActive(false);
		_goTimerUI_C.SetActive(false);
		_goBulletNumUI_BL.SetActive(false);

		_goLoadSave.SetActive(false);
	}

	public void Mode_Simulation_Cliff () {

		CloseCategory_Simulation();
		
		if(_eCurMode == EMode.SIMULATION_CLIFF) return;
		_eCurMode = EMode.SIMULATION_CLIFF;
		
		foreach(GameObject tpSub in _goMode) tpSub.SetActive(false);
		_goMode[10].SetActive(true);
		
		_scrSimulation_Cliff.GameReset();
		
		_goMazeUI_TL.SetActive(false);
		_goMazeUI_TR.SetActive(false);
		_goLineUI_TL.SetActive(false);
		_goLineUI_TR.SetActive(false);
		_goLineUI_BR.SetActive(false);
		// The cliff simulation shows only the top-left Cliff overlay.
		_goCliffUI_TL.SetActive(true);
		_goControlUI_BR.SetActive(false);
		_goControlUI_TL.SetActive(false);
		_goControlUI_T.SetActive(false);
		_goControlUI_TR.SetActive(false);
		_goControlUI_C.SetActive(false);
		_goTimerUI_C.SetActive(false);
		_goBulletNumUI_BL.SetActive(false);

		_goLoadSave.SetActive(false);
	}

	// ===========================================

	public void Mode_Control_Input () {

		// Control Input closes both groups, like Monitor.
		CloseCategory_Game();
		CloseCategory_Simulation();
		
		if(_eCurMode == EMode.CONTROL_INPUT) return;
		_eCurMode = EMode.CONTROL_INPUT;
		
		foreach(GameObject tpSub in _goMode) tpSub.SetActive(false);
		_goMode[11].SetActive(true);
		
		_scrControl_Input.GameReset();
		
		_goMazeUI_TL.SetActive(false);
		_goMazeUI_TR.SetActive(false);
		_goLineUI_TL.SetActive(false);
		_goLineUI_TR.SetActive(false);
		_goLineUI_BR.SetActive(false);
		_goCliffUI_TL.SetActive(false);
		_goControlUI_BR.SetActive(true);
		_goControlUI_T.SetActive(true);
		_goControlUI_TR.SetActive(true);
		_goControlUI_C.SetActive(true);
		_goTimerUI_C.SetActive(false);
		// The bullet counter appears only when the drone has a cannon and a positive bullet
		// maximum; for example, _nBulletMax 0 hides it even when a cannon is set.
		if(_scrControl_Input._Control_Drone._bIsSetCannon && _scrControl_Input._Control_Drone._nBulletMax > 0)
			_goBulletNumUI_BL.SetActive(true);
		else
			_goBulletNumUI_BL.SetActive(false);


		// =================================
		if(_scrControl_Input._bIsStart) {
			// Load/save is offered only before the control session has started, and not at all on
			// macOS or Linux players.
			_goLoadSave.SetActive(false);
		}
		else{
			switch(Application.platform){
			case RuntimePlatform.OSXDashboardPlayer:
			case RuntimePlatform.OSXEditor:
			case RuntimePlatform.OSXPlayer:
			case RuntimePlatform.LinuxPlayer:
				_goLoadSave.SetActive(false);
				break;
			default:
				_goLoadSave.SetActive(true);
				break;
			}
		}
		// =================================
	}

	void Update () {
	
		// Runs every frame; its only job is closing the menus after a click.
		Update_RemoveSubMenu();
	}

	void Update_RemoveSubMenu () {

		// mousePosition.y counts from the bottom. For example, on a 600 px screen a click at y 550
		// is 50 px from the top and keeps the menus, while a click at y 500 is 100 px down and
		// closes them.
		if (Input.GetMouseButtonDown(0)){
			if(Screen.height - Input.mousePosition.y > 70){
				// Deferring the close by 0.2 s keeps the groups active for the rest of the click,
				// so a submenu button in that area can still receive it. The call uses Invoke by
				// name, so the method names must stay as they are.
				Invoke("CloseCategory_Game", 0.2f);
				Invoke("CloseCategory_Simulation", 0.2f);
			}
		}
	}

	void OnApplicationQuit () {
		// Closes the robot connection when the application exits.
		_RobotConnector.Disconnect();
	}

	void OnConnected (object sender, System.EventArgs e) {
		// Sends the connector's dummy code as soon as the link is up; the buttons were already
		// swapped in Connect_Port.
		_RobotConnector.Send_DummyCode();
	}

	void OnConnectionFailed (object sender, System.EventArgs e) {
		// Puts Connect back, since Connect_Port had already switched the UI to Disconnect.
		ToggleConnectingUI(true);
	}

	void OnDisconnected (object sender, System.EventArgs e) {
	
		ToggleConnectingUI(true);
		// Rescans 0.2 s after the connector reports the drop, so the popup reflects the ports that
		// are present now.
		Invoke("Search_Ports", 0.2f);
	}

	void OnSearchCompleted (object sender, System.EventArgs e) {

		// Rebuilds the list from scratch each time, so ports that have disappeared are removed.
		_UIPortList.items.Clear();

		if(_RobotConnector.portNames.Count > 0){
			for(int i=0; i<_RobotConnector.portNames.Count; i++) {
				_UIPortList.items.Add(_RobotConnector.portNames[i]);
			}
			// Selects the first port; for example, portNames COM3 and COM4 give two entries with
			// COM3 selected.
			_UIPortList.value = _UIPortList.items[0];
		}
		else if(_RobotConnector.portNames.Count == 0){
			// With no ports found, a single empty entry is added and selected, so Connect_Port
			// returns early.
			_UIPortList.items.Add(string.Empty);
			_UIPortList.value = _UIPortList.items[0];
		}
		
		// Connecting is unblocked only 0.1 s after the new list and its selection are in place.
		Invoke("Clear_ProhibitionTime", 0.1f);
	}


}
