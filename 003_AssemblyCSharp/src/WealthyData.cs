/*
 * Static holder for the rank data: WealthyFromSkyProxy fills it from the info reply, and
 * countPerPage sets the page size.
 */
using System.Collections.Generic;
using Proto;
public static class WealthyData {
public  static int countPerPage = 8;
public  static List<ProtoRechargeRank> prizerList = new List<ProtoRechargeRank>();
public  static ProtoRechargeExtraAwarder specialPrizerInfo;
public static ProtoRoleShape SpecialData;
}
