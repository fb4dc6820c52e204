/*
 * Init loads the activity template from the "TPL" resource group and keeps it in activityTpl,
 * logging an error if the load returns null.
 */
using UnityEngine;
using JZWLEngine.Managers.Helper;
using JZWLEngine.Managers;
using NetProtocol;

public class ActivityManager
{

    private ActivityTpl _activityTpl;


    public ActivityTpl activityTpl
    {
        get { return _activityTpl; }
        set { _activityTpl = value; }
    }
    public void Init()
    {
        _InitTpl();
    }

    private void _InitTpl()
    {
        activityTpl = Resourcer.Get<ActivityTpl>("TPL", "data_activity");
        if (activityTpl == null)
        {
            JZLog.LogError("Error: tasktTpl template.");
        }

    }
     
}
