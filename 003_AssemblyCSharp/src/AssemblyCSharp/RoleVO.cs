namespace AssemblyCSharp {
/// <summary>
/// Plain role record. Nothing here checks the documented ranges for gender or faction.
/// </summary>
class RoleVO {
	//角色ID
	public long id;
	//昵称
	public string nickname;
	//等级
	public int lvl;
	//性别 0:男 1:女
	public int gender;
	//职业0-3 0神界 1血牛 2天珠 3玄风
	public int faction;
	//地图ID
	public int sceneId;
	//X坐标
	public int px;
	//Y坐标
	public int py;
    // 和上次登录的间隔
    public int lastLoginTime;

}
}
