/*
 * Keeps the AIFuBen panel's state in one shared instance: pass times, rankings, paging, reward
 * flag, charge values and the currently selected list cells. Callers read and write the public
 * fields directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class AIFuBenData
{
    public int teamFlag;
    public int current_pass_time;
    public int current_rank_pos;
    public int mybest_pass_time;
    public int mybest_rank_pos;
    public int mybest_difficuty;
    public int best_pass_time;
    public int best_difficuty;
    public String best_role_name;
    public int last_pass_time;
    public int last_rank;
    public int last_model;
    public List<object> rankData;
    #region 属性
    private static AIFuBenData _instance;
    /// <summary>
    /// The instance is created on the first call and reused afterwards. There is no lock, so two
    /// threads calling at once could each create one.
    /// </summary>
    public static AIFuBenData getInstance()
    {
        if (_instance == null)
        {
            _instance = new AIFuBenData();
        }
        return _instance;
    }

    public string fubenID="";//副本id
    public int chargeModel = 0;
    public int chargeSingle = 0;
    public int index=1;//翻页
    public bool isHasReward=false;//是否有奖励
    public int model = 0;//接收值
    public int current_model = 0;//当前值
    public int currentSelectedIndex = -1;
    public int currentSelectedImage = -1;
    public AIFuBenListCell currentSelectedIndexCell = null;
    public AIFuBenListCell currentSelectedImageCell = null;
    #endregion
}
