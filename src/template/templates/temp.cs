/*
 * A user control whose load handler writes a fixed string into its label, which shows that its
 * code-behind runs.
 */
namespace template.templates {
	using System;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.WebControls.WebParts;
	using System.Web.UI.HtmlControls;
	
	using template;
	

	///	<date>11/19/2005 5:01:00 PM</date>
	///
	public class temp : UserControl	{		
		//
		// Controls
		//
		protected Draverix.Web.Content Header;
		protected Draverix.Web.Content Content;
		protected System.Web.UI.WebControls.Label lblCodeTest;
		

		//
		// Event Handlers
		//
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// code-behind testing 2nd User Control
			lblCodeTest.Text="Denna rad kommer från code-behind......";
			
		}			
	
		protected override void OnInit(System.EventArgs e)
		{
			// The handler is wired during Init so it is registered before the control's Load event
			// is raised.
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			Load += new System.EventHandler(Page_Load);
		}

	}

}
