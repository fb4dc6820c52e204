using UnityEngine;

public class TaskTpl : ScriptableObject
{

    //任务表
    public Tasklist[] tpls;
}

/// <summary>
/// Unity matches these fields to stored data by name. Renaming one, iocn included, drops its stored
/// value.
/// </summary>
[System.Serializable]
public class Tasklist
{
	/***********任务表*************/
	public int task_id;
	public int type;			//类型：1今日目标，2日常任务，3荣耀使命
	public string name;
	public string desc;
	public int award_points;	//活跃度
	public int award_goods;
	public int award_sum;
	public int award_exp;	//经验
	public string iocn;
	/***********触发事件*************/
	public int event_type;		//事件触发类型：1任务开启条件，2任务完成条件
	public string event_params;
	public int[] event_value;	//触发值
	/***********前置后置任务*************/
	public int prev_id;			//前置任务
	public int next_id;			//后置任务
	public int min_level;		//开启等级
	public int unshow_type;		//不开启
	public int[] goto_type;	//客户端检查跳转其他可操作的模块
}
