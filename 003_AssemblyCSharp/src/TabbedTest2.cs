/*
 * Second sample tab panel, built like the first but with its button at (150, -100), a title from
 * another localization key and the object name tab2; init and dispose do nothing.
 */
using UnityEngine;
public class TabbedTest2 : MonoBehaviour ,ITabbed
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
        button.setLocation(150, -100,-10);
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
        return LanUtil.getValue(110212);
    }

    public string getEnglishTitle()
    {
        return "tab2";
    }

    #endregion

}
