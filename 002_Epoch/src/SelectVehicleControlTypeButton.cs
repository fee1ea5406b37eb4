/*
 * One of a group of sibling buttons, each tied to a control type. The button that matches the
 * current option is disabled so it reads as the chosen one.
 */
using UnityEngine;

public class SelectVehicleControlTypeButton : MonoBehaviour {

    [SerializeField]
    private ControlType control;

    private SelectVehicleControlTypeButton[] buttons;
    private UIButton button;

    void Awake()
    {
        button = GetComponent<UIButton>();
        // Collects every button of this type under the same parent, this one included.
        buttons = transform.parent.GetComponentsInChildren<SelectVehicleControlTypeButton>();
    }

    void OnEnable()
    {
        if(GameManager.Instance.options.ctrlType.Equals(control))
        {
            Enable(false);
        }
        else
        {
            Enable(true);
        }
    }

    void OnClick()
    {
        // Re-enables every sibling before disabling this one, so exactly one stays chosen before
        // GameManager switches the control type.
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].Enable(true);
        }

        Enable(false);   
        
        GameManager.Instance.ChangeControlType(control);
    }

    void Enable(bool _enable)
    {
        button.isEnabled = _enable;
    }
}
