// Stand-in for System.Web.Optimization (Microsoft.AspNet.Web.Optimization, not served by NuGet here):
// a bundle URL answers its files joined in the order they were included; Scripts.Render links it.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Routing;

namespace System.Web.Optimization
{
    public class Bundle : IRouteHandler, IHttpHandler
    {
        readonly List<string> files = new List<string>();

        public Bundle(string virtualPath)
        {
            Path = virtualPath;
        }

        public string Path { get; }

        public bool IsReusable => true;

        public Bundle Include(params string[] virtualPaths)
        {
            files.AddRange(virtualPaths);
            return this;
        }

        public IHttpHandler GetHttpHandler(RequestContext requestContext) => this;

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/javascript";
            foreach (string file in files)
            {
                string folder = context.Server.MapPath(VirtualPathUtility.GetDirectory(file));
                foreach (string found in Directory.GetFiles(folder, VirtualPathUtility.GetFileName(file)).OrderBy(f => f))
                    context.Response.Write(File.ReadAllText(found) + "\r\n");
            }
        }
    }

    public class ScriptBundle : Bundle
    {
        public ScriptBundle(string virtualPath) : base(virtualPath) { }
    }

    public class BundleCollection
    {
        public void Add(Bundle bundle)
        {
            RouteTable.Routes.Add(new Route(bundle.Path.Substring(2), bundle));
        }
    }

    public static class BundleTable
    {
        public static BundleCollection Bundles { get; } = new BundleCollection();
    }

    public static class Scripts
    {
        public static IHtmlString Render(params string[] paths)
        {
            return new HtmlString(string.Concat(paths.Select(p => "<script src=\"" + VirtualPathUtility.ToAbsolute(p) + "\"></script>\n")));
        }
    }
}
