/*
 * Static wrapper that asks AssemblyResourceLoader for the URL of an embedded web resource.
 */
using System;

using Draverix.Web;
using Draverix.Web.Handlers;

namespace Draverix.Web 
{
	public class Resource
	{
		private Resource (){}

		public static string WebResourceUrl(Type type, string webResource)
		{		
			return AssemblyResourceLoader.GetWebResourceUrl(type, webResource);
		}
	}
}
