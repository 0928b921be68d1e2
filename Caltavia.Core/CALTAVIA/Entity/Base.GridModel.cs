/*
 * Holds one page of query results together with its paging settings, sort options and total row
 * count. Callers set PageIndex, PageSize, TotalCount and PageData. total mirrors TotalCount, and
 * pages is worked out from TotalCount and PageSize each time it is read. Package copies PageData
 * into Extension as a list, optionally passing each row through a selector first. PageData must
 * therefore be set before Package is called, or ToList and Select throw on the null source.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CALTAVIA.Entity
{
    /// <summary>
    /// 返回数据
    /// </summary>
    [Serializable]
    public class GridModel<T>
    {
       
        /// <summary>
        /// 当前页
        /// 范围： &gt;=0
        /// </summary>
        public int PageIndex { get;  set; }
        /// <summary>
        /// 每页的数量
        /// 范围： &gt;=0
        /// </summary>
        public int PageSize { get;  set; }
        /// <summary>
        /// 排序字段
        /// </summary>
        public string OrderedFiled { get;  set; }
        /// <summary>
        /// 排序顺序
        /// </summary>
        public bool IsDesc { get;  set; } = true;

        /// <summary>
        /// 总数据量
        /// </summary>
        public Int64 total
        {
            // total has no storage of its own and simply reads TotalCount. pages divides
            // TotalCount by PageSize in float arithmetic and rounds up, so 25 rows at 10 per page
            // gives ceil(2.5) = 3. When PageSize is 0, pages throws instead.
            get { return this.TotalCount; }
        }

        /// <summary>
        /// 当前页数据
        /// </summary>
        public object rows { get;  set; }

        /// <summary>
        /// 总页数
        /// </summary>
        public int pages { get { return this.PageSize ==0? throw new Exception($"[{nameof(PageSize)}] 是 0,不能对0进行除法."): (int)Math.Ceiling((this.TotalCount * 1f) / this.PageSize); } }
        /// <summary>
        /// 打包原始数据
        /// </summary>
        public void Package()
        {
            //数据包
            this.Extension = this.PageData.ToList();
        }
        /// <summary>
        /// 打包原始数据
        /// </summary>
        /// <param name="selector"></param>
        public void Package(Func<T, object> selector)
        {
            //数据包
            this.Extension = this.PageData.Select(selector).ToList();
        }
        /// <summary>
        /// 扩展数据
        /// </summary>
        public object Extension { get; set; }

        /// <summary>
        /// 所有数据量
        /// </summary>
        public Int64 TotalCount { get; set; }
        /// <summary>
        /// 当前页数据
        /// </summary>
        public IEnumerable<T> PageData { get; set; }
    }
}
