/*
 * Per-theme container pairing two control tables with a LastWrite value; the tables are created
 * once and exposed by reference, so callers fill them in place.
 */
using System.Collections;

namespace Draverix.Web
{
	internal class ThemeInfo
	{
		private Hashtable themeSkinControls = new Hashtable();
		private Hashtable themeDefaultControls = new Hashtable();
		private long lastWrite = 0;

		public  ThemeInfo()
		{
		}

		public Hashtable SkinControls
		{
			get
			{
				return themeSkinControls;
			}
		}

		public Hashtable DefaultControls
		{
			get
			{
				return themeDefaultControls;
			}
		}

		public long LastWrite
		{
			get
			{
				return lastWrite;
			}
			set
			{
				lastWrite = value;
			}
		}

	}
}
