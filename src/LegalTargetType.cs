using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Inspector-set filter that decides which heroes a skill may hit.
/// </summary>
[System.Serializable]
public class LegalTargetType
{
	public enum Side
	{
		Team,
		Opp,
		All
	}

	/// <summary>
	/// 攻击到的英雄阵营。
	/// </summary>
	public Side side = Side.Opp;
	/// <summary>
	/// 攻击到的英雄种族。
	/// </summary>
	public List<Hero.Type> heroTypes = new List<Hero.Type> (){ Hero.Type.Intelligence, Hero.Type.Strength, Hero.Type.Agility };
	/// <summary>
	/// 攻击到的英雄状态。
	/// </summary>
	public List<Hero.State> heroStates = new List<Hero.State> (){ Hero.State.Idle, Hero.State.InAction, Hero.State.Ready, Hero.State.Disabled };
	/// <summary>
	/// 攻击到的英雄的英雄ID，为空则不指定ID
	/// </summary>
	public List<int> heroTplIDs = new List<int> ();

	public bool _selfLegal = false;

	/// <summary>
	/// 确定目标后，从次级目标中筛选出合法的次级目标。
	/// </summary>
	/// <returns><c>true</c>, if legal target by preferred target was ised, <c>false</c> otherwise.</returns>
	/// <param name="mHero">M hero.</param>
	/// <param name="preferredTarget">Preferred target.</param>
	/// <param name="target">Target.</param>
	public bool IsLegalByPreferredTarget (Hero mHero, Hero preferredTarget, Hero target)
	{
		// Unlike IsLegal, this checks neither hero type nor Persuaded. Side only requires the same
		// realTeamID as the preferred target, unless side is All.
		if (!_selfLegal && mHero == target) {
			return false;
		}
		if (!this.heroStates.Exists (ps => ps == target.state)) {
			return false;
		}
		// An empty tplID list means any template passes.
		if (this.heroTplIDs.Count > 0 && !this.heroTplIDs.Exists (tplID => tplID == target.dynamicData.tplID)) {
			return false;
		}
		if (this.side != Side.All && preferredTarget.realTeamID != target.realTeamID) {
			return false;
		}
		return true;
	}

/// <summary>
/// 获取可能适用的目标。
/// </summary>
/// <returns><c>true</c>, if legal target was calculated, <c>false</c> otherwise.</returns>
/// <param name="mHero">M hero.</param>
/// <param name="target">Target.</param>
    public bool IsLegal(Hero mHero, Hero target)
	{
		if (!_selfLegal && mHero == target)
        {
			return false;
		}
        if (!this.heroStates.Exists(ps => ps == target.state))
        {
			return false;
		}
        if (this.heroTplIDs.Count > 0 && !this.heroTplIDs.Exists(tplID => tplID == target.dynamicData.tplID))
        {
			return false;
		}

        // A Persuaded target is judged by its realTeamID, all others by teamID, so a persuaded
        // hero counts for its real side.
        bool exist = target.ExistStateEffect(typeof(Persuaded));
        if (exist)
        {
            return _IsLegalTeamType(mHero, target, target.realTeamID);
        }
        return _IsLegalTeamType(mHero, target, target.teamID);
    }

    private bool _IsLegalTeamType(Hero mHero, Hero target, long targetOwner)
    {
        // Side All skips the team test, but hero type is still checked.
        if ((this.side == Side.Team && mHero.teamID != targetOwner) || (this.side == Side.Opp && mHero.teamID == targetOwner))
        {
            return false;
        }
        if (!this.heroTypes.Exists(t => t == target.type))
        {
            return false;
        }
        return true;
    }
}
