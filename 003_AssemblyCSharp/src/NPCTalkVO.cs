/*
 * Carries the data for one NPC conversation: ids, name, task list, type and dialog, with type 0
 * and empty dialog by default.
 */
using System.Collections;
/// <summary>
/// NPC 对话vo 
/// </summary>
public class NPCTalkVO
{
    public int npcID;
    public string npcCID;
    public string npcName;
    public ArrayList taskList;
    public int type = 0;
    public string dialog = "";
}
