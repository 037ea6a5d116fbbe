/*
 * Repeatable assembly-level attribute recording a web resource's name, its content type and a
 * PerformSubstitution flag.
 */
using System;

namespace Draverix.Web
{
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true )]
	public class WebResourceAttribute : Attribute
	{
		private string _contentType = null;
		private string _webResource = null;
		private bool _performSubstitution = false;

		/// <summary>
		/// All three values come from the constructor and stay writable through the properties
		/// afterward.
		/// </summary>
		public WebResourceAttribute(string webResource, string contentType,  bool performSubstitution)
		{
			_webResource = webResource;
			_contentType = contentType;
			_performSubstitution = performSubstitution;
		}

		public string ContentType
		{
			get
			{
				return _contentType;
			}
			set
			{
				_contentType = value;
			}
		}
  
		public string WebResource
		{
			get
			{
				return _webResource;
			}
			set
			{
				_webResource = value;
			}
		}

		public bool PerformSubstitution
		{
			get
			{
				return _performSubstitution;
			}
			set
			{
				_performSubstitution = value;
			}
		}

	}
}
