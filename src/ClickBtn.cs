using UnityEngine;

/// <summary>
/// Button that ignores a click while another button is already handling one.
/// </summary>
public class ClickBtn : UIButton {

    protected override void OnClick()
    {
        // We want to be sure that no other button is already processing a click right now.
        // This can happen if the user clicks multiple times very quickly, and some of the clicks
        // end up being processed in the same frame, before ResetControl has been invoked.

        if (UIButton.current == null && isEnabled && UICamera.currentTouchID != -3)
        {
            UIButton.current = this;
            EventDelegate.Execute(onClick);
            UIButton.current = null;
        }
    }
}
