/*
 * Describes a navigation menu as one main entry plus a list of sub-entries, each with a title,
 * code and URL.
 */
using System;
using System.Collections.Generic;

namespace CALTAVIA.Entity
{
    [Serializable]
    public class MenuInfo
    {
        public Menu Main { get; set; }
        public List<Menu> Subs { get; set; }
    }
    [Serializable]
    public class Menu
    {
        public string Title { get; set; }
        public string Code { get; set; }
        public string Url { get; set; }
    }
}
