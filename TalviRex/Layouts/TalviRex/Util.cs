/*
 * Resolves the absolute URL of the web that a request belongs to, following a Source redirect when
 * one is present. It also reads localized strings from the TalviRex resource file for the current
 * UI culture.
 */
using System;
using System.Web;
using System.Security.Principal;
using Microsoft.SharePoint;
using Microsoft.SharePoint.IdentityModel;
using Microsoft.SharePoint.Utilities;
using System.Security;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.WebControls;
using System.Globalization;

namespace TalviRex.Layouts.TalviRex {
    class Util {
        public static string GetWebUrl(HttpContext context)
        {
            string url = SPUtility.OriginalServerRelativeRequestUrl;

            // With UseSource, url becomes the request's Source target when one is accepted;
            // otherwise it keeps the original request URL.
            SPUtility.DetermineRedirectUrl(url, SPRedirectFlags.UseSource, context, null, out url);

            // If source is relative, create absolute url
            url = SPUtility.GetFullUrl(SPContext.Current.Site, url);

            SPSecurity.RunWithElevatedPrivileges(delegate()
            {
                using (SPSite site = new SPSite(url))
                {
                    // Opening the web from a page URL gives the web that contains that page. For
                    // example, a URL ending in /sub/Pages/x.aspx resolves to the /sub web's URL.
                    SPWeb web = site.OpenWeb();
                    url = web.Url;
                }
            });
            return url;
        }

        public static string GetLocalizedResourceText(string key)
        {
        // Builds the "$Resources:key" form and resolves it for the current UI culture's LCID.
        return SPUtility.GetLocalizedString(String.Format("$Resources:{0}", key), "TalviRex", (uint)CultureInfo.CurrentUICulture.LCID);
        }
    }
}
