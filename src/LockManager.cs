/*
 * Unlocks a hidden mode switch with a key sequence. F12 shows the lock UI and opens a three-second
 * window, drawn as the circle fill; a second F12 press or the time running out hides it. Within
 * the window, two trackers watch the same key presses. Up, Down, Left, Right, Down switches the
 * drone to normal mode and hides the keyboard UI, while Up, Down, Left, Right, Up switches it to
 * keyboard mode and shows that UI. Update runs the F12 check, the countdown and both trackers in
 * that order every frame.
 */
using UnityEngine;

public class LockManager : MonoBehaviour
{
    #region 오브젝트 및 변수선언

    public  Game_Drone              _Game_Drone;

    public  bool                    _bIsCommandReady   = false;

    public  GameObject              _goLockUI;
    public  UISprite                _spLockCircle;

    /// <summary>
    /// Seconds left in the window; reset to 3 each time F12 opens it, and divided by 3 for the
    /// fill.
    /// </summary>
    public float                    _fCommendTime      = 3f;

    /// <summary>
    /// Progress through each sequence: 0–4 means that many keys matched, 5 means complete.
    /// </summary>
    private int                     _nCommandState_Normal = 0;
    public 	int                     _nCommandState_Key    = 0;

    public  GameObject              _goBoardMark;
    public  GameObject              _goUIKeyboard;
    public  GameObject              _goUIInfo;

                                                                                                    #endregion




    /// <summary>
    /// All lock and keyboard-mode UI starts hidden.
    /// </summary>
    void Start()
    {
        _goLockUI.SetActive(false);

        _goBoardMark.SetActive(false);
        _goUIKeyboard.SetActive(false);
        _goUIInfo.SetActive(false);
    }

    void Update()
    {
        Update_Key_F12();
        Update_Countdown();
        Update_CommandCheck_NormalControl();
        Update_CommandCheck_KeyControl();
    }

    /// <summary>
    /// Opening the window resets the timer and both trackers; closing it leaves their values as
    /// they are, but the trackers stop running.
    /// </summary>
    private void Update_Key_F12()
    {
        if (Input.GetKeyDown(KeyCode.F12))
        {
            if (!_bIsCommandReady)
            {
                _goLockUI.SetActive(true);
                _bIsCommandReady = true;
                _fCommendTime = 3f;
                _nCommandState_Normal = 0;
                _nCommandState_Key = 0;
            }
            else
            {
                _goLockUI.SetActive(false);
                _bIsCommandReady = false;
            }
        }

    }

    /// <summary>
    /// Counts the window down by frame time, so after 1.5 s the fill is 0.5; once the time drops
    /// below zero the window closes.
    /// </summary>
    private void Update_Countdown()
    {
        if (!_bIsCommandReady)
        {
            return;
        }

        _fCommendTime -= Time.deltaTime;
        _spLockCircle.fillAmount = _fCommendTime / 3f;

        if (_fCommendTime < 0f)
        {
            _bIsCommandReady = false;
            _goLockUI.SetActive(false);
        }

    }

    private void Update_CommandCheck_NormalControl()
    {
        if (!_bIsCommandReady)
        {
            return;
        }

        if (!Input.anyKeyDown)
        {
            return;
        }

        // Skips the F12 press that opened the window in this same frame, which would otherwise
        // count as a wrong first key.
        if (Input.GetKeyDown(KeyCode.F12))
        {
            return;
        }

        // The steps are checked from 4 down to 0 so that one key press advances at most one step.
        // Checking upward would test a press of Up that moves 0 to 1 again against step 1 and
        // reset the tracker.
        if (_nCommandState_Normal == 4)
        {
            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                _nCommandState_Normal = 5;
            }
            else
            {
                // A wrong key at any step sets -1, which no branch matches, so this tracker stays
                // stopped until F12 reopens the window.
                _nCommandState_Normal = -1;
            }
        }
        if (_nCommandState_Normal == 3)
        {
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                _nCommandState_Normal = 4;
            }
            else
            {
                _nCommandState_Normal = -1;
            }
        }
        if (_nCommandState_Normal == 2)
        {
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                _nCommandState_Normal = 3;
            }
            else
            {
                _nCommandState_Normal = -1;
            }
        }
        if (_nCommandState_Normal == 1)
        {
            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                _nCommandState_Normal = 2;
            }
            else
            {
                _nCommandState_Normal = -1;
            }
        }
        if (_nCommandState_Normal == 0)
        {
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                _nCommandState_Normal = 1;
            }
            else
            {
                _nCommandState_Normal = -1;
            }
        }

        // On completion the window closes, the keyboard-mode UI is hidden and Mode_Normal is
        // called.
        if (_nCommandState_Normal == 5)
        {
            _goLockUI.SetActive(false);
            _bIsCommandReady = false;
            _goBoardMark.SetActive(false);
            _goUIKeyboard.SetActive(false);
            _goUIInfo.SetActive(false);

            _Game_Drone.Mode_Normal();
        }
    }

    /// <summary>
    /// Works like the normal tracker on the same presses; only the fifth key differs (Up), and
    /// completion shows the keyboard-mode UI and calls Mode_Keyboard.
    /// </summary>
    private void Update_CommandCheck_KeyControl()
    {
        if (!_bIsCommandReady)
        {
            return;
        }

        if (!Input.anyKeyDown)
        {
            return;
        }

        if (Input.GetKeyDown(KeyCode.F12))
        {
            return;
        }

        if (_nCommandState_Key == 4)
        {
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                _nCommandState_Key = 5;
            }
            else
            {
                _nCommandState_Key = -1;
            }
        }
        if (_nCommandState_Key == 3)
        {
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                _nCommandState_Key = 4;
            }
            else
            {
                _nCommandState_Key = -1;
            }
        }
        if (_nCommandState_Key == 2)
        {
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                _nCommandState_Key = 3;
            }
            else
            {
                _nCommandState_Key = -1;
            }
        }
        if (_nCommandState_Key == 1)
        {
            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                _nCommandState_Key = 2;
            }
            else
            {
                _nCommandState_Key = -1;
            }
        }
        if (_nCommandState_Key == 0)
        {
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                _nCommandState_Key = 1;
            }
            else
            {
                _nCommandState_Key = -1;
            }
        }

        if (_nCommandState_Key == 5)
        {
            _goLockUI.SetActive(false);
            _bIsCommandReady = false;
            _goBoardMark.SetActive(true);
            _goUIKeyboard.SetActive(true);
            _goUIInfo.SetActive(true);

            _Game_Drone.Mode_Keyboard();
        }
    }


}
