// Stand-in for Microsoft.AspNet.FriendlyUrls (not served by NuGet here): an extensionless URL serves
// the .aspx page of that name. Only redirects off is carried.
using System.Web;
using System.Web.Compilation;
using System.Web.Hosting;
using System.Web.Routing;
using System.Web.UI;

namespace Microsoft.AspNet.FriendlyUrls
{
    public enum RedirectMode { Off }

    public class FriendlyUrlSettings
    {
        public RedirectMode AutoRedirectMode { get; set; }
    }

    public static class RouteCollectionExtensions
    {
        public static void EnableFriendlyUrls(this RouteCollection routes, FriendlyUrlSettings settings)
        {
            routes.Add(new FriendlyUrlRoute());
        }

        class FriendlyUrlRoute : RouteBase, IRouteHandler
        {
            public override RouteData GetRouteData(HttpContextBase httpContext)
            {
                string page = httpContext.Request.AppRelativeCurrentExecutionFilePath + ".aspx";
                if (!HostingEnvironment.VirtualPathProvider.FileExists(page)) return null;
                var data = new RouteData(this, this);
                data.DataTokens["page"] = page;
                return data;
            }

            public override VirtualPathData GetVirtualPath(RequestContext requestContext, RouteValueDictionary values)
            {
                return null;
            }

            public IHttpHandler GetHttpHandler(RequestContext requestContext)
            {
                return (IHttpHandler)BuildManager.CreateInstanceFromVirtualPath((string)requestContext.RouteData.DataTokens["page"], typeof(Page));
            }
        }
    }
}
