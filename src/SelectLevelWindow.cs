/*
 * Defines a window type whose overrides of the BaseWindowWrapper hooks for controls, opening and
 * messages are all empty.
 */
using UnityEngine;

public class SelectLevelWindow : BaseWindowWrapper<SelectLevelWindow>
{

    protected override void InitCtrl()
    {
    }

    protected override void OnPreOpen()
    {
        
    }

    protected override void OnOpen()
    {
        
    }

    protected override void InitMsg()
    {
        
    }


    protected override void ClearMsg()
    {
        
    }

    
}
