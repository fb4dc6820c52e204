/*
 * Waits for the hero's data to be initialised. If the hero's grade has then reached spawnGrade, it
 * lets the subclass add its effects through _Spawned and removes itself, which also unsubscribes
 * the handler.
 */
using UnityEngine;

public abstract class SpawnPassiveAbility:MonoBehaviour 
{
    private Hero _mHero;
    public int spawnGrade = 10;
    public HeroAction.SkillPos skillPos = HeroAction.SkillPos.Skill_4;

    protected abstract void _Spawned();

    /// <summary>
    /// 技能等数值是当前的，如果一级  则levelIndex就是0
    /// </summary>
    public int levelIndex
    {
        get
        {
            // A skillPos past the end of skillLvs counts as level one; a stored level of 0 would
            // give -1.
            if ((int)skillPos < mHero.dynamicData.skillLvs.Length)
            {
                return mHero.dynamicData.skillLvs[(int)skillPos] - 1;
            }
            else
                return 0;
        }
    }

    protected Hero mHero 
    {
        get
        {
            if (_mHero == null)
            {
                _mHero = GetComponent<Hero>();
            }
            return _mHero;
        }
    }

    void Awake()
    {
        mHero.dataInited += new Hero.HeroDataEventHandler(mHero_dataInited);
    }

    void mHero_dataInited(Hero hero)
    {
        // Below spawnGrade the handler stays subscribed, so a later dataInited can still spawn.
        if (mHero.grade >= spawnGrade)
        {
            _Spawned();
            Destroy(this);
        }
    }

    void OnDestroy()
    {
        mHero.dataInited -= new Hero.HeroDataEventHandler(mHero_dataInited);
    }
}
