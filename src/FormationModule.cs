/*
 * _Start registers a FormationProxy built from the MutualFormation module data, then
 * FormationMediator, and _Dispose removes them in reverse order.
 */
using UnityEngine;
using JZWLEngine.Managers.Helper;

public partial class FormationModule : BaseModule
{
	public FormationModule() : base(null){}

	protected override void _Start()
	{
		facade.RegisterProxy(new FormationProxy(_data as MutualFormation));
		facade.RegisterMediator(new FormationMediator());
	}
	
	protected override void _Dispose()
	{
		facade.RemoveMediator(FormationMediator.NAME);
		facade.RemoveProxy(FormationProxy.NAME);
	}
}
