// Small replacement of Kendo UI for ASP.NET MVC's server side (not served here): a grid's request
// (page, pageSize and sort, as "Field-asc~Other-desc") is bound from the query string or form, and
// ToDataSourceResult sorts, counts and pages the query for real.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;

namespace Kendo.Mvc
{
    public class SortDescriptor
    {
        public string Member { get; set; }
        public ListSortDirection SortDirection { get; set; }
    }
}

namespace Kendo.Mvc.UI
{
    using Kendo.Mvc;

    public class DataSourceRequest
    {
        public DataSourceRequest()
        {
            Page = 1;
            Sorts = new List<SortDescriptor>();
        }

        public int Page { get; set; }
        /// <summary>0 means no paging: every row.</summary>
        public int PageSize { get; set; }
        public IList<SortDescriptor> Sorts { get; set; }
    }

    public class DataSourceResult
    {
        public IEnumerable Data { get; set; }
        public int Total { get; set; }
        public object Errors { get; set; }
    }

    /// <summary>Binds a DataSourceRequest parameter from page, pageSize and sort.</summary>
    public class DataSourceRequestAttribute : CustomModelBinderAttribute
    {
        public override IModelBinder GetBinder()
        {
            return new DataSourceRequestModelBinder();
        }
    }

    public class DataSourceRequestModelBinder : IModelBinder
    {
        /// <summary>
        /// Only page, pageSize and sort are read. Kendo's own binder also binds filter, group and
        /// aggregate, which this stub drops, so a grid's filters never reach ToDataSourceResult.
        /// </summary>
        public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            var request = new DataSourceRequest();
            int number;
            if (int.TryParse(Value(bindingContext, "page"), out number) && number > 0)
                request.Page = number;
            if (int.TryParse(Value(bindingContext, "pageSize"), out number) && number > 0)
                request.PageSize = number;
            var sort = Value(bindingContext, "sort");
            if (!string.IsNullOrEmpty(sort))
            {
                foreach (var part in sort.Split('~'))
                {
                    var pieces = part.Split('-');
                    if (pieces[0].Length == 0) continue;
                    request.Sorts.Add(new SortDescriptor
                    {
                        Member = pieces[0],
                        SortDirection = pieces.Length > 1 && pieces[1] == "desc" ? ListSortDirection.Descending : ListSortDirection.Ascending
                    });
                }
            }
            return request;
        }

        private static string Value(ModelBindingContext context, string key)
        {
            var result = context.ValueProvider.GetValue(key);
            return result == null ? null : result.AttemptedValue;
        }
    }
}

namespace Kendo.Mvc.Extensions
{
    using Kendo.Mvc.UI;

    public static class QueryableExtensions
    {
        public static DataSourceResult ToDataSourceResult<T>(this IEnumerable<T> enumerable, DataSourceRequest request)
        {
            return enumerable.AsQueryable().ToDataSourceResult(request);
        }

        /// <summary>
        /// Unlike Kendo's, which also filters, groups and aggregates, this version only sorts,
        /// counts and pages.
        /// </summary>
        public static DataSourceResult ToDataSourceResult<T>(this IQueryable<T> queryable, DataSourceRequest request)
        {
            var sorted = queryable;
            var first = true;
            foreach (var sort in request.Sorts)
            {
                var parameter = Expression.Parameter(typeof(T), "x");
                Expression body = parameter;
                foreach (var member in sort.Member.Split('.'))
                    body = Expression.PropertyOrField(body, member);
                var method = (first ? "OrderBy" : "ThenBy") + (sort.SortDirection == ListSortDirection.Descending ? "Descending" : "");
                var call = Expression.Call(typeof(Queryable), method, new[] { typeof(T), body.Type },
                    sorted.Expression, Expression.Quote(Expression.Lambda(body, parameter)));
                sorted = sorted.Provider.CreateQuery<T>(call);
                first = false;
            }

            var result = new DataSourceResult { Total = sorted.Count() };
            if (request.PageSize > 0)
            {
                // Skip needs an order on a database query: keep the query's own, or add one.
                if (first && !(sorted.Expression.Type.IsGenericType && sorted.Expression.Type.GetGenericTypeDefinition() == typeof(IOrderedQueryable<>)))
                    sorted = OrderByKey(sorted);
                sorted = sorted.Skip((request.Page - 1) * request.PageSize).Take(request.PageSize);
            }
            result.Data = sorted.ToList();
            return result;
        }

        /// <summary>Orders a database query by the first public property that is a key or a simple
        /// value; a query over objects in memory keeps its own order.</summary>
        private static IQueryable<T> OrderByKey<T>(IQueryable<T> queryable)
        {
            if (queryable is EnumerableQuery)
                return queryable;
            var property = typeof(T).GetProperties().FirstOrDefault(p => p.GetCustomAttributes(typeof(System.ComponentModel.DataAnnotations.KeyAttribute), true).Any())
                ?? typeof(T).GetProperties().FirstOrDefault(p => p.PropertyType.IsPrimitive || p.PropertyType == typeof(string));
            if (property == null)
                return queryable;
            var parameter = Expression.Parameter(typeof(T), "x");
            var call = Expression.Call(typeof(Queryable), "OrderBy", new[] { typeof(T), property.PropertyType },
                queryable.Expression, Expression.Quote(Expression.Lambda(Expression.Property(parameter, property), parameter)));
            return queryable.Provider.CreateQuery<T>(call);
        }
    }
}
