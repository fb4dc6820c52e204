/*
 * Fills the battle statistics panel from the registered DotaProxy. Each hero on both sides gets a
 * photo and a damage bar scaled against the largest damage dealt by any hero on either side. The
 * close button returns the panel to the pool, and _Dispose unhooks its handler.
 */
using UnityEngine;

public class DotaStatistics : Panel
{
		public UIButton btnClose;
		public Phalanx phxMyHero;
		public Phalanx phxOppHero;

		protected override void _Init ()
		{
				DotaProxy proxy = PureMVC.Patterns.Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
				// Starts at zero, so if no hero dealt damage the shared maximum passed to every
				// item stays 0.
				int curHurt =0;
				foreach (HeroData data in proxy.myHeroes) {
						if(data.dynamicData.other.hurtOther>curHurt)
								curHurt= data.dynamicData.other.hurtOther;
				}
				foreach (HeroData data in proxy.currentOppHeroes) {
						if(data.dynamicData.other.hurtOther>curHurt)
								curHurt= data.dynamicData.other.hurtOther;
				}
					// Sized to the hero count; index i addresses both the HeroPhoto and the
					// HeroStatisticsItem of the same cell.
					phxMyHero.Reset (proxy.myHeroes.Count, 1, proxy.myHeroes.Count);
					for(int i=0;i<proxy.myHeroes.Count;i++ )
					{
							HeroData data = proxy.myHeroes[i];
							phxMyHero.Get<HeroPhoto>(i).UpdateContent(data);
							phxMyHero.Get<HeroStatisticsItem>(i).UpdateContent(data.dynamicData.other.hurtOther,curHurt);
					}
					phxOppHero.Reset (proxy.currentOppHeroes.Count, 1, proxy.currentOppHeroes.Count);
					for(int i=0;i<proxy.currentOppHeroes.Count;i++ )
					{
							HeroData data = proxy.currentOppHeroes[i];
							phxOppHero.Get<HeroPhoto>(i).UpdateContent(data);
							phxOppHero.Get<HeroStatisticsItem>(i).UpdateContent(data.dynamicData.other.hurtOther,curHurt);
					}
				Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickBtnClose;
		}
		private void _OnClickBtnClose (GameObject go)
		{
				Pool.Recycle (gameObject);
		}
		protected override void _Dispose ()
		{	
				Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickBtnClose;
		}
}
