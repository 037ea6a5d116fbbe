using System.Web.UI;

namespace Draverix.Web
{
	/// <summary>
	///		A named block of markup: in a page it fills the Content of the same ID in the template.
	///		It is a naming container, so a page Content can stand inside the template Content of its ID.
	///	</summary>
	public class Content : Control, INamingContainer
	{
	}
}
