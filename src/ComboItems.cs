namespace brabefen
{
	/// <summary>
	/// ComboItems holds the items to be displayed in a combo box
	/// </summary>
	public class ComboItems
	{
		private string _data;
		private string _display;

		/// <summary>
		/// Data holds the value stored with the item, and Display is the text the combo box shows.
		/// </summary>
		public string Data
			{
			get
				{
				return _data;
				}
			set 
				{
				_data = value;
				}
			}
		public string Display
			{
			get
				{
				return _display;
				}
			set
				{
				_display = value;
				}
			}

		public ComboItems(string val,string lbl)
			{
			Data = val;
			Display = lbl;
			}

		/// <summary>
		/// Combo boxes call ToString to draw each item, so this returns the label rather than the
		/// value.
		/// </summary>
		public override string ToString()
			{
			 return Display;
			}
	}
}
