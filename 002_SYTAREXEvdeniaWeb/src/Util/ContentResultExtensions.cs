using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Newtonsoft.Json;
using System.Linq;
using System.Web.Mvc;

namespace SYTAREX.Evdenia.Web.Util
{
    public static class ContentResultExtensions
    {
        /// <summary>
        /// The grid's page of the query as JSON ({ Data, Total }); navigation cycles are cut.
        /// </summary>
        public static ContentResult ToContentResult<T>(this IQueryable<T> query, DataSourceRequest request)
        {
            var json = JsonConvert.SerializeObject(query.ToDataSourceResult(request),
                new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
            return new ContentResult { Content = json, ContentType = "application/json" };
        }
    }
}
