/*
 * Sample tab panel for TabbedPane: on Start it adds one labelled button, its ITabbed init and
 * dispose do nothing, and its titles are a localized string looked up by numeric key and the fixed
 * name tab1, which TabbedPane uses as the panel's object name.
 */
using UnityEngine;

public class TabbedTest : MonoBehaviour ,ITabbed
{
    private Button button;
    // Use this for initialization
    void Start()
    {
        createChildren();
    }

    protected void createChildren()
    {
        gameObject.transform.localScale = Vector3.one;
        button = UICreate.createButton(gameObject, "button", 0, 0, 125, 60, 24);
        button.setLocation(200, -50,-10);
        button.setSize(150, 30);
        button.setText("list button");
    }
    #region ITabbed 成员

    public void init()
    {

    }
   
    public void dispose()
    {
    }

    public bool isCreated()
    {
        return true;
    }

    public string getTitle()
    {
       return  LanUtil.getValue(110211);
    }

    public string getEnglishTitle()
    {
        return "tab1";
    }

    #endregion

}
