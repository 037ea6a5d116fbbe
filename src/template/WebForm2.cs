/*
 * Points an image control at a resource URL when the page loads. The URL is resolved from a type
 * and a resource name through the Draverix helper, and the load handler is wired the same way as
 * on the other pages.
 */
namespace template {
	using System;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.WebControls.WebParts;
	using System.Web.UI.HtmlControls;
	using sample;
	

	/// <summary>
	///		Summary description for WebForm2.
	///	</summary>
	///	<date>11/19/2005 5:01:59 PM</date>
	///
	public class WebForm2 : Page {		
		//
		// Controls
		//
		protected System.Web.UI.WebControls.Image Image2;
		
		//
		// Instance Variables
		//
		
		public string imageUrl;


		//
		// Event Handlers
		//
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The URL is assigned on every request, including postbacks.
			Image2.ImageUrl = Draverix.Web.Resource.WebResourceUrl(typeof(WebCustomControl1), "sample.dot.png");
		}			
	
		protected override void OnInit(System.EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			Load += new System.EventHandler(Page_Load);
		}

	}

}
