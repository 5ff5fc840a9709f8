/*
 * Carries one offered book's id, slot index and effect flag.
 */
using UnityEngine;

public class GetSkillWindowVO {
    public string id;
    public int index;
    public bool isEffect=true;
	public GetSkillWindowVO() {
	}
}
