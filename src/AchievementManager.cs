/*
 * Keeps the latest state of each achievement and a summary object, both filled from server pushes
 * registered in Init. After a change it raises UPDATE_ACHIEVEMENT so listeners can refresh. The
 * single instance is built when the class loads, before any caller can reach it.
 */
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;
using NetProtocol;
using System.Collections.Generic;

public class AchievementManager
{
    public const int MAX_ACHIEVEMENT_COUNT = 100;
    private List<Update_achievementDown> _updateachi = new List<Update_achievementDown>();
    public List<Update_achievementDown> updateachi { get { return _updateachi; } }
    public Dian_achievementDown sums = new Dian_achievementDown();

    #region Setter & Getter
    public const string UPDATE_ACHIEVEMENT = "UPDATE_ACHIEVEMENT";




    #endregion

    #region Methods
    private static AchievementManager _instance = new AchievementManager();
    public static AchievementManager instance { get { return _instance; } }

    public AchievementManager()
    {
        if (_instance != null)
        {
            throw new UnityEngine.UnityException("Error: Please use instance to get AchievementManager.");
        }
    }


    public void Init()
    {
        ProtocolManager.AddListener<PtAction<Update_achievementDown[]>>(31001, _OnUpdateAchievements);
        ProtocolManager.AddListener(31003, _OnUpdateSumAchievement);
    }


    /// <summary>
    /// Merges entries by id: any stored entry with the same id is removed and the new one is
    /// appended, so each id is held once and an updated entry moves to the end. For example, with
    /// ids [1,2,3] stored and an update for 2, the list becomes [1,3,2]. The event fires once per
    /// batch, and only on success.
    /// </summary>
    private void _OnUpdateAchievements(int errCode, Update_achievementDown[] down)
    {
        if (errCode == 0)
        {
            //成就更新
             foreach (Update_achievementDown tmpdown in down)
            {
                Update_achievementDown updown = tmpdown;
                if (_updateachi.Exists((Update_achievementDown m) => { return m.id == updown.id; }))
                {
                    _updateachi.RemoveAll((Update_achievementDown m) => { return m.id == updown.id; });
                    _updateachi.Add(updown);
                }
                else
                {
                    _updateachi.Add(updown);
                }

            }

            EventManager.Dispatch(instance, UPDATE_ACHIEVEMENT);
        }
    }
    /// <summary>
    /// args[0] is the error code and args[1] the payload. The event is dispatched even on error,
    /// with sums left unchanged.
    /// </summary>
    private void _OnUpdateSumAchievement(params object[] args)
    {
        JZLog.Log("------------" + args[1].ToString());
        if ((int)args[0] == 0)
        {
            //更新成就
            sums = args[1] as Dian_achievementDown;     
        }
        EventManager.instance.DispatchEvent(instance, UPDATE_ACHIEVEMENT);
    }
    

    #endregion
}
