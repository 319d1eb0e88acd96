/*
 * Overrides each window hook with an empty body, so this window looks up no controls, registers no
 * messages and runs nothing on opening.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainWindow : BaseWindowWrapper<MainWindow>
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
