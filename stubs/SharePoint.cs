// Stand-in for the SharePoint host: only the members that the layouts pages and web parts call.
using System;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.SharePoint {
    public class SPSite : IDisposable {
        public SPSite(string url) { Url = url; }
        public string Url { get; }

        // A web for each folder: the path before /_layouts/, else up to its last '/'.
        public SPWeb OpenWeb() {
            Uri uri = new Uri(Url);
            string path = uri.AbsolutePath;
            int layouts = path.IndexOf("/_layouts/", StringComparison.OrdinalIgnoreCase);
            path = path.Substring(0, layouts >= 0 ? layouts : path.LastIndexOf('/') + 1).TrimEnd('/');
            return new SPWeb { Url = uri.GetLeftPart(UriPartial.Authority) + path };
        }

        public void Dispose() { }
    }

    public class SPWeb {
        public string Url { get; internal set; }
    }

    public class SPContext {
        public static SPContext Current => new SPContext();
        /// <summary>
        /// This is always the site at the request's host root, whatever path was asked; SharePoint
        /// gives the site collection that holds the request.
        /// </summary>
        public SPSite Site => new SPSite(HttpContext.Current.Request.Url.GetLeftPart(UriPartial.Authority));
    }

    public static class SPSecurity {
        public delegate void CodeToRunElevated();
        /// <summary>
        /// This runs the delegate under the caller's own identity; SharePoint runs it as the
        /// application pool account.
        /// </summary>
        public static void RunWithElevatedPrivileges(CodeToRunElevated code) { code(); }
    }
}

namespace Microsoft.SharePoint.Administration {
    // Named by the pages' usings; nothing in it is called.
    internal class SPFarm { }
}

namespace Microsoft.SharePoint.Utilities {
    public enum SPRedirectFlags { UseSource }

    public static class SPUtility {
        public static string OriginalServerRelativeRequestUrl => HttpContext.Current.Request.RawUrl;

        public static bool DetermineRedirectUrl(string url, SPRedirectFlags flags, HttpContext context, string queryString, out string redirectUrl) {
            // The Source value is taken as given and true is returned every time; SharePoint
            // checks the URL before accepting it.
            redirectUrl = context.Request.QueryString["Source"] ?? url;
            return true;
        }

        public static string GetFullUrl(SPSite site, string url) => new Uri(new Uri(site.Url), url).ToString();

        public static string GetLocalizedString(string source, string defaultResourceFile, uint language) =>
            (string)HttpContext.GetGlobalResourceObject(defaultResourceFile, source.Substring("$Resources:".Length), new CultureInfo((int)language));
    }
}

namespace Microsoft.SharePoint.WebControls {
    public class UnsecuredLayoutsPageBase : Page {
        protected virtual bool AllowAnonymousAccess => false;

        protected override void OnInit(EventArgs e) {
            if (!AllowAnonymousAccess && !Request.IsAuthenticated) {
                FormsAuthentication.RedirectToLoginPage();
                Response.End();
            }
            base.OnInit(e);
        }
    }

    public class LayoutsPageBase : UnsecuredLayoutsPageBase { }

    public class EncodedLiteral : Literal {
        protected override void Render(HtmlTextWriter writer) { writer.WriteEncodedText(Text); }
    }
}

namespace Microsoft.SharePoint.IdentityModel.Pages {
    public class FormsSignInPage : Page { }
}

namespace Microsoft.SharePoint.WebPartPages {
    public class WebPart : System.Web.UI.WebControls.WebParts.WebPart {
        // Mono's WebPart throws from this getter when it renders.
        public override ContentDirection Direction { get; set; }
    }
}

namespace Microsoft.SharePoint.ApplicationRuntime {
    // Serves /<web>/_layouts/... from /_layouts/..., query string kept.
    public class SPRequestModule : IHttpModule {
        public void Init(HttpApplication application) {
            application.BeginRequest += delegate {
                HttpContext context = application.Context;
                string path = context.Request.Path;
                int layouts = path.IndexOf("/_layouts/", StringComparison.OrdinalIgnoreCase);
                if (layouts > 0)
                    context.RewritePath(path.Substring(layouts));
            };
        }

        public void Dispose() { }
    }
}
