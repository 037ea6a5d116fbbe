using System.Web.UI.WebControls;

[assembly: Draverix.Web.WebResource("sample.dot.png", "image/png", false)]

namespace sample
{
	/// <summary>
	///		Sample control; its assembly embeds the blank placeholder image sample.dot.png.
	///	</summary>
	public class WebCustomControl1 : WebControl
	{
	}
}
