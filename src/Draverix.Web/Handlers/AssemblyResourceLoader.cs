using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Reflection;
using System.Collections;
using System.Collections.Specialized;

namespace Draverix.Web.Handlers
{
	/// <summary>
	/// Serves resources embedded in an assembly and declared by a WebResource attribute, at URLs of
	/// the form WebResource.aspx?a=...&amp;r=...&amp;t=... that GetWebResourceUrl builds.
	/// </summary>
	public class AssemblyResourceLoader : IHttpHandler
	{
		/// <summary>
		/// Maps "assembly full name|resource name" to its built URL and is created on first use by
		/// AssemblyUrlCache.
		/// </summary>
		private static IDictionary assemblyUrlCache = null;

		public AssemblyResourceLoader()
		{
		}

		public void ProcessRequest(HttpContext context) 
		{
			// kill response
			context.Response.Clear();

			// locates specific embedded resources inside a managed assembly.
			Assembly assembly = null;

			// get reference to the httpcache policy
			HttpCachePolicy cache = context.Response.Cache;

			// get query parts
			NameValueCollection queries = context.Request.QueryString;

			// defer policy to browser to decide
			cache.SetCacheability(HttpCacheability.Public);

			// specify which queries vary the cache
			cache.VaryByParams["a"] = true;
			cache.VaryByParams["r"] = true;
			// t carries the assembly's last write time in ticks, so a rebuilt assembly gets a new
			// URL and a new cache entry despite the one-year expiry.
			cache.VaryByParams["t"] = true;

			// set this resource to expire in 1 year
			cache.SetExpires(DateTime.Now.AddYears(1));

			// indicate that after the expiration, the cache will not make a
			// request to revalidate.
			cache.SetValidUntilExpires(true);
	
			// resolve the assembly parameter
			string assemblyName = queries["a"];

			// determine what the resource being embedded is called. this is like a file name, but 
			// may contain characters that are not supported by windows file systems.
			string resourceName = queries["r"];

			// stores the last write time of the assembly in ticks.
			string assemblyDate = queries["t"];

			// resource is required.
			if( resourceName == null || resourceName == String.Empty )
				throw new ArgumentNullException("r");
			
			// assembly is required.
			if ( assemblyName == null || assemblyName == String.Empty )
				throw new ArgumentNullException("a");

			// assembly date is required.
			if ( assemblyDate == null || assemblyDate == String.Empty )
				throw new ArgumentNullException("t");

			// perform precise search
			if ( assemblyName != null && assemblyName != String.Empty )
			{
				// remove the prefix so the framework can resolve this assembly
				if ( assemblyName.StartsWith("f") )
				{
					// The first character only picks how to load, so after Remove(0, 1) the name
					// is as GetWebResourceUrlInternal wrote it, e.g. "psample" becomes "sample".
					assemblyName = assemblyName.Remove(0, 1); // strip the f prefix
					// Load resolves strongly signed assemblies.
					assembly = Assembly.Load(assemblyName);
				}
				else if ( assemblyName.StartsWith("p") )
				{
					// remove the prefix so the framework can resolve this assembly
					assemblyName = assemblyName.Remove(0, 1); // strip the p prefix
					// LoadWithPartialName will resolve both assemblies in the
					// GAC and the local bin directory.
					assembly = Assembly.LoadWithPartialName(assemblyName);
				}
				else
				{
					// Any other first character is rejected before any load is tried.
					throw new FormatException("Must add the prefix 'f' or 'p' before the specified assembly.");
				}
				
				// if we found the requested
				if ( assembly != null )
				{
					// iterate over attributes
					foreach ( object obj in assembly.GetCustomAttributes(typeof(WebResourceAttribute), false) )
					{
						// convert object to a webresource attribute
						WebResourceAttribute attrib = obj as WebResourceAttribute;

						// if this attribute is not null, and the webresource is the same as the requested, then transmit it.
						if ( attrib != null && attrib.WebResource == resourceName )
						{
							// This is reached only for a resource that an assembly-level
							// WebResource attribute declares; an undeclared name ends with an
							// empty body.
							Stream stream = null;

							try
							{
								// set the content type
								context.Response.ContentType = attrib.ContentType;

								// obtain the requested resource.
								stream = assembly.GetManifestResourceStream(resourceName);

								// A declared resource that is missing from the manifest gives an
								// empty body with the attribute's content type.
								if ( stream != null )
								{
									// this will search the requested resource for substitutions
									// of the markup <%= WebResource("resource") %>
									if ( attrib.PerformSubstitution )
									{
										StreamReader reader = new StreamReader(stream);
										string source = reader.ReadToEnd();
										reader.Close();

										// Matches <%= WebResource("name") %> with optional
										// whitespace around the = and inside the delimiters, and
										// the name runs to the next double quote. E.g. <%=
										// WebResource("style.css") %> becomes
										// WebResource.aspx?a=p...&r=style.css&t=...
										System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex("<%\\s*=\\s*WebResource\\(\"(?<resourceName>[^\"]*)\"\\)\\s*%>");	
										System.Text.RegularExpressions.MatchCollection matches = reg.Matches(source);
				
										// Text between matches is copied unchanged, and lastIndex
										// marks where the previous match ended.
										int lastIndex = 0;
										System.Text.StringBuilder builder = new System.Text.StringBuilder();
				
										for ( int i = 0; i < matches.Count; i++ )
										{
											System.Text.RegularExpressions.Match match = matches[i];
											builder.Append(source.Substring(lastIndex, match.Index - lastIndex));

											System.Text.RegularExpressions.Group resourceNameGroup = match.Groups["resourceName"];
											if ( resourceNameGroup != null )
											{
												string foundResourceName = resourceNameGroup.ToString();
												// An empty name, as in WebResource(""), drops the
												// markup and puts nothing in its place.
												if ( foundResourceName != String.Empty && foundResourceName.Length > 0 )
												{
													// Names resolve against the same assembly as the
													// resource being served.
													builder.Append( GetWebResourceUrlInternal(assembly, foundResourceName) );
												}
											}

											lastIndex = match.Index + match.Length;
										}
				
										builder.Append(source.Substring(lastIndex, source.Length - lastIndex));

										// encapsuate the response into a text writer that doesn't contain a preamble
										StreamWriter writer = new StreamWriter(context.Response.OutputStream);
										writer.Write(builder.ToString());
										// Close flushes the buffered text into the response and
										// also closes the stream it wraps.
										writer.Close();
									}
									else
									{
										// perform a binary copy of the resource by reading
										// and writing it in 1kb chunks.
										byte[] data = new byte[1024];
										// Starts above zero so the loop runs at least once; it
										// ends when Read returns 0, and that last zero-length
										// Write adds nothing.
										int size = 1;
										while ( size > 0 )
										{
											size = stream.Read(data, 0, data.Length);
											context.Response.OutputStream.Write(data, 0, size);
										}
									}
								}
							}
							finally
							{
								if ( stream != null )
									stream.Close();
							}
						}
					}
				}
			}

			// End sends what was written and stops the request here.
			context.Response.End();
		}

		// used by the generation functions
		private static string GetWebResourceUrlInternal(Assembly assembly, string resourceName)
		{
			string url = null;

			if ( assembly == null )
				throw new ArgumentNullException("assembly");

			if ( resourceName == null )
				throw new ArgumentNullException("resourceName");

			// each resource of an assembly has its own url
			string cacheKey = assembly.FullName + "|" + resourceName;

			// lookup the value in the cache, since we want to avoid invoking
			//	file resolution and locking if possible
			url = AssemblyUrlCache[cacheKey] as string;
			
			// we need to generate the URL if its not in the cache
			if ( url == null || url == String.Empty)
			{
				string assemblyName = assembly.FullName;
				// The time is taken from the assembly file's path, so it changes whenever that
				// file is rebuilt or copied over.
				DateTime assemblyDate = System.IO.File.GetLastWriteTime(new Uri(assembly.CodeBase).LocalPath);
				long assemblyDateInt = assemblyDate.Ticks;

				// NOTE: we encode the assembly name a bit with a prefix,
				//	f = fully qualified name (may not be in GAC, but likely is)
				//	p = partial assembly name (may reside in either GAC or local bin directory).
				if ( assembly.GlobalAssemblyCache )
				{
					// GAC assemblies are named in full for Assembly.Load, while others are named
					// only by simple name, e.g. "psample".
					url = GetWebResourceUrlInternal("f" + assemblyName, resourceName, assemblyDateInt);
				}
				else
				{
					url = GetWebResourceUrlInternal("p" + assembly.GetName().Name, resourceName, assemblyDateInt);
				}
								
				// lock on write
				lock ( AssemblyUrlCache )
				{
					// update the cache
					AssemblyUrlCache[cacheKey] = url;
				}
			}

			return url;
		}

		// performs common formatting functions
		private static string GetWebResourceUrlInternal(string assemblyName, string resourceName, long assemblyDate)
		{
			// Each part is URL-encoded, so the commas, spaces and '=' of a full name survive as
			// one query value; the date is plain ticks.
			return String.Format("WebResource.aspx?a={0}&r={1}&t={2}", HttpUtility.UrlEncode(assemblyName), 
				HttpUtility.UrlEncode(resourceName), assemblyDate);
		}

		// this accepts a type object and then attempts resolution of the requested
		//	WebResource attributed resource.
		public static string GetWebResourceUrl(Type type, string webResource)
		{
			// Outside a request there is no URL to give, so the result is empty.
			if ( HttpContext.Current == null )
				return String.Empty;

			return GetWebResourceUrlInternal(type.Assembly, webResource);
		}

		// this is the variable used to store the url cache so the file resolution is not
		//	continuously performed.
		private static IDictionary AssemblyUrlCache
		{
			get
			{
				if ( assemblyUrlCache == null )
				{
					assemblyUrlCache = new HybridDictionary();
				}

				return assemblyUrlCache;
			}
		}

		#region IHttpHandler Members

		/// <summary>
		/// The handler keeps no instance state, so one instance may serve several requests.
		/// </summary>
		public bool IsReusable
		{
			get
			{
				return true;
			}
		}

		#endregion
	}
}
