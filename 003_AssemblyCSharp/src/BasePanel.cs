/*
 * Base panel behaviour: Unity's Start and Update go to the virtual OnStart and onFrame hooks.
 * setLocation applies a local position and also keeps it in px, py and pz. The data, tip, height
 * and dispose hooks do nothing by default.
 */
using System;
using UnityEngine;
using AssemblyCSharp;

public class BasePanel: MonoBehaviour
{
    protected float px;
    protected float py;
    protected float pz;
    public int winType = -1;
    public int depth;
    void Start()
    {
        OnStart();
    }

    void Awake()
    {
        
    }

    protected virtual void OnStart()
    {
    }

    void Update()
    {
        onFrame();
    }

    public virtual void onFrame()
    {

    }

    public void setLocation(float x, float y,float z=0)
    {
        px = x;
        py = y;
        pz = z;
        this.gameObject.transform.localPosition = new Vector3(x, y, z);
    }

    public virtual void setData(System.Object data)
    {
    }

    public virtual void setNoDataTip(bool isShow)
	{
	}

    public virtual int getHeight()
    {
        return 0;
    }

    public virtual void dispose()
    {

    }
}
