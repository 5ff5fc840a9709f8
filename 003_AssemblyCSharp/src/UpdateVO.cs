/*
 * Holds update messages: a type string (see UpdateConfig's "add" and "del"), a count, a source and
 * the list of PackUpdateVO entries that addItem fills.
 */
using System.Collections.Generic;

public class BaseUpdateVO
{
    public string type;
    public BaseUpdateVO(string type)
    {
        this.type = type;
    }
}
public class UpdateConfig
{

    public const string ADD = "add";
    public static readonly string DEL = "del";
}
public class UpdateVO : BaseUpdateVO
{
    public int count;
    public int source;
    private List<PackUpdateVO> _uList = new List<PackUpdateVO>();
    public UpdateVO(string type)
        : base(type)
    {
    }

    public List<PackUpdateVO> uList
    {
        get { return _uList; }
        // The setter replaces the whole list, and later addItem calls go into the new list.
        set { _uList = value; }
    }
    public void addItem(PackUpdateVO value)
    {

        _uList.Add(value);
    }
}
