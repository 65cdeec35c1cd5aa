/*
 * A calculator key that offers its character through OperateEvent and, when accepted and single
 * use, swaps to its disabled look until Recover.
 */
using System;
using UnityEngine;

public class C23ItemNode02 : BaseObject
{
    public Func<C23ItemNode02,bool> OperateEvent;
    
    public bool isSingleton;
    public char nodeChar;
    
    public GameObject enableGo;
    public GameObject disableGo;

    public void OnClick()
    {
        // A refused character leaves the key unchanged.
        if(!OperateEvent.Invoke(this))return;
        
        if(!isSingleton)return;

        enableGo.SetActive(false);
        disableGo.SetActive(true);
    }

    public void Recover()
    {
        if(!isSingleton)return;
        
        enableGo.SetActive(true);
        disableGo.SetActive(false);
    }
}
