/// <summary>
/// Team types the PVP panels read; TYPE_PVP is the arena defence team, FormationModule.Type.Arena.
/// </summary>
public enum FormationPanelType
{
	TYPE_PVP = 2
}
