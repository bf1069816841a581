namespace brabefen
{
	/// <summary>
	/// The update check frmParent runs at start for a registered copy; it works as frmUpdates does.
	/// </summary>
	public class frmAutoUpdates : frmUpdates
	{
		public frmAutoUpdates()
		{
			this.Text = "Automatic Updates";
		}
	}
}
