/*
 * Demo and test screen for UI: on its first Update it builds one list with five identical text
 * rows under the main UI object, and on each left click it casts a ray from the main camera and
 * keeps the world point that was hit. Style.init runs in Start, so the shared styles exist before
 * the list is created.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 这是一个UI的测试界面。用于写UI的DEMO，也是用于进行UI性能测试的。
/// 很多内容都是不可用的，后期讲重写。
/// </summary>
public class UICreateTest : MonoBehaviour
{
    float lastTime;

    GameObject lineGO;//line的对象
    LineRenderer lineRenderer;//画线组件
    Vector3 v0;
    Vector3 v1;
    float t;
    
    // Use this for initialization
    void Start()
    {
        Style.init();
        Screen.lockCursor = false;
    }

    delegate string deleMethod(int a,string b);

    string method(int c, string d)
    {

        return c + d;
    }

    string test(deleMethod m, string str)
    {
        return m(1,"aaa") + str;
    }

    bool listCreated = false;


    // Update is called once per frame
    void Update()
    {
        // The flag keeps the list from being rebuilt every frame; it is set only after the data
        // and the selection handler are attached.
        if (!listCreated)
        {
            GameObject go = DataUtils.getMainUIGo;
            List list = UICreate.createList(go);
                list.setCell<ListCell>();
            List<object> dataList = new List<object>();
            for (int i = 0; i < 5 ; i++)
            {
                dataList.Add("List Option ");
            }
            list.setListData<object>(dataList);
            list.onSelectionChange = OnSelectionChange;

            listCreated = true;
        }

        // Once more than five seconds have passed since t, t is pushed far into the future so this
        // branch stops firing for a long while.
        if (Time.realtimeSinceStartup - t > 5f)
        {
            float fTime = (Time.realtimeSinceStartup - t) % 5f;
            float elapsed = (Time.realtimeSinceStartup - t);
            if(elapsed>5f)
            {
                t = Time.realtimeSinceStartup + 10000;
            }
        }

        //当鼠标左键按下时

        if (Input.GetMouseButtonDown(0))
        {
            //从摄像机发出到点击坐标的射线
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                
                //创建一个射线状态指示器
                RaycastHit hit;
                
                //如果点到物体了，记录射线照射到的点
                if (Physics.Raycast(ray, out hit))
                {
                    // Only a hit updates v0; a click on empty space keeps the previous point.
                    v0 = hit.point;
                }
        }
    }


    void OnSelectionChange(int index, Component c)
    {
    }

    void DoRender()
	{
	}

    public float exsistTime = 2f;
    private bool exsisted = false;
    private int lineLength = 2;
}
