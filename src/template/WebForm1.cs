/*
 * Builds a fixed list of six name and description pairs on every page load and binds it to a data
 * grid on the page. The page wires its load handler during initialization. The Item class beside
 * it holds each pair and exposes it through read-only properties that the grid's data binding can
 * read.
 */
namespace template {
	using System;
	using System.Collections;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.WebControls.WebParts;
	using System.Web.UI.HtmlControls;
	using template.templates;
	

	/// <summary>
	///		Summary description for WebForm1.
	///	</summary>
	///	<date>11/19/2005 5:01:09 PM</date>
	///
	public class WebForm1 : Page {		
		//
		// Controls
		//
		protected Draverix.Web.Content PageHeader;
		protected Draverix.Web.Content Content;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected Draverix.Web.Template Template1;
		protected System.Web.UI.WebControls.Label WelcomeLable;
		protected System.Web.UI.WebControls.Label InformationLable;
		protected System.Web.UI.WebControls.Label lblInformation;
		protected System.Web.UI.WebControls.TextBox Textbox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected Draverix.Web.Content Header;
		

		//
		// Event Handlers
		//
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The list is rebuilt and rebound on each request, postbacks included, so the grid
			// always shows these six rows in this insertion order.
			ArrayList itemList = new ArrayList();
			itemList.Add(new Item("Anders", "Systemarkitekt och utvecklare"));
			itemList.Add(new Item("Bertil", "Systemarkitekt och utvecklare"));
			itemList.Add(new Item("Nisse", "Okänd"));
			itemList.Add(new Item("Nisse 1", "Okänd 1"));
			itemList.Add(new Item("Nisse 2", "Okänd 2"));
			itemList.Add(new Item("Nisse 3", "Okänd 3"));
			DataGrid1.DataSource = itemList;
			DataGrid1.DataBind();

		}			
	
		protected override void OnInit(System.EventArgs e)
		{
			// The handler is attached before base initialization finishes, so it is registered by
			// the time the Load event fires later in the page lifecycle.
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			Load += new System.EventHandler(Page_Load);
		}

	}

	public class Item
	{
		private string name;
		private string description;

		public Item(string name, string desc)
		{
			this.name = name;
			this.description = desc;
		}

		/// <summary>
		/// Data binding reads public properties, not private fields, so these getters expose each
		/// value to the grid; with no setters, an item never changes after construction.
		/// </summary>
		public string Name
		{
			get { return name; }
		}

		public string Description
		{
			get { return description; }
		}
	}
}
