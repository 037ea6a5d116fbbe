using System.Collections;

namespace Draverix.Web
{
	internal class ThemeInfo
	{
		private Hashtable themSkinControls = new Hashtable();
		private Hashtable thmeDefaultControls = new Hashtable();
		private long lastWrite = 0;

		public  ThemeInfo()
		{
		}

		public Hashtable SkinControls
		{
			get
			{
				return themSkinControls;
			}
		}

		public Hashtable DefaultControls
		{
			get
			{
				return thmeDefaultControls;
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
