/*
 * A single persistent watcher that, once a DotaModule is added, listens for the current battle's
 * wave-end event. When that end is a timed-out game over, it appends battle counters and the
 * reached wave to FightLog.txt. Under auto control it also sets resetRandomDota.
 */
using System.Collections;
using UnityEngine;
using JZWLEngine.Managers;
using JZWLEngine;
using System;

public class DotaWatcher : MonoBehaviour
{
    private DotaProxy _currentDotaProxy { get { return PureMVC.Patterns.Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy; } }
    private int _dotaCount;
    private int _timeOutCount;
    private static DotaWatcher _watcher;
    void Awake()
    {
        // The first instance survives scene loads; any later instance destroys only this
        // component, not its GameObject.
        if (_watcher == null)
        {
            _watcher = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(this);
        }
    }



    IEnumerator Start()
    {
        yield return null;
        EventManager.AddListener<Action<Type>>(ModuleManager.instance, "ADDITIONALMODULE_ADDED", _OnAdditionalModuleAdded);
    }

    void _OnAdditionalModuleAdded(Type type)
    {
        if (type == typeof(DotaModule))
        {
            // Subscribes on each DotaModule addition to whichever DotaProxy is registered at that
            // moment.
            _currentDotaProxy.onCurrentOrderOver += _currentDotaProxy_onCurrentOrderOver;
        }
    }

    void _currentDotaProxy_onCurrentOrderOver()
    {
        if (_currentDotaProxy.isGameOver)
        {
            if (_currentDotaProxy.isTimeOut)
            {
                string fightLog = Application.dataPath + "/Output/FightLog.txt";
                string desc = "战斗数：" + _dotaCount + ", 超时数：" + _timeOutCount + ", 该轮进行回合数：" + (_currentDotaProxy.order + 1) + "/" + _currentDotaProxy.orderCount;
                Tracer.Trace(fightLog, desc);
            }
            if (DotaControl.control.isAuto)
            {
                DotaControl.control.resetRandomDota = true;
            }
        }
    }

    void OnDestroy()
    {
        EventManager.RemoveListener<Action<Type>>(ModuleManager.instance, "ADDITIONALMODULE_ADDED", _OnAdditionalModuleAdded);
    }

}
