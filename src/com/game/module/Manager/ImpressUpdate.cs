namespace Com.Game.Module.Manager
{
	/// <summary>
	/// The ImpressMode update codes the resolve screen reacts to: the bag of imprints changed
	/// (ImpressMode.UPDATE_BAG_IMPRESS) and a resolve finished (ImpressMode.UPDATE_RESOLVE).
	/// </summary>
	public enum ImpressUpdate
	{
		Relm_ALLOC = 2,
		IMPRESSID_RESOLVECOMPLETE = 3,
	}
}
