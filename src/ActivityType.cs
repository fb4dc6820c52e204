public enum ActivityType
{
    /// <summary>
    /// None is zero, so an unset ActivityType reads as None.
    /// </summary>
    None = 0,
	Caverns				= 1,	//洞穴
    Ragnarok        	= 2,    //神界黄昏
    Curse       	 	= 3,    //诅咒再临
    Galaxyroad     		= 4, 	//星辰之路
    Valkyrie        	= 5,    //瓦肯神庙
    // Task panel categories, sent with SHOW_TASK_PANEL.
    activity            = 1,
    mission             = 2,
}
