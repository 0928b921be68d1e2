/*
 * Icons of the list controls: each ImageList_Enum kind has one small square image, drawn once in
 * its colour. ApplyImages gives a ListView the kind's image list and every row the kind's image;
 * GetItems reads a ComboBox's entries as rows whose Tag is the entry.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ControlHelpers
{
    /// <summary>
    /// 图标种类
    /// </summary>
    public enum ImageList_Enum
    {
        symbol = 0
    }

    public static class ImageListHelper
    {
        static readonly Dictionary<ImageList_Enum, Color> _colors = new Dictionary<ImageList_Enum, Color>
        {
            { ImageList_Enum.symbol, Color.SteelBlue }
        };

        static readonly Dictionary<ImageList_Enum, ImageList> _lists = new Dictionary<ImageList_Enum, ImageList>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        static ImageList GetImageList(ImageList_Enum kind)
        {
            lock (_lists)
            {
                if (!_lists.TryGetValue(kind, out var list))
                {
                    var bmp = new Bitmap(16, 16);
                    using (var g = Graphics.FromImage(bmp))
                    using (var brush = new SolidBrush(_colors[kind]))
                    {
                        g.Clear(Color.Transparent);
                        g.FillRectangle(brush, 3, 3, 10, 10);
                    }
                    list = new ImageList { ImageSize = new Size(16, 16) };
                    list.Images.Add(kind.ToString(), bmp);
                    _lists[kind] = list;
                }
                return list;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ApplyImages(ListView listView, ImageList_Enum kind)
        {
            listView.SmallImageList = GetImageList(kind);
            foreach (ListViewItem item in listView.Items)
            {
                item.ImageKey = kind.ToString();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<ListViewItem> GetItems(ComboBox comboBox, ImageList_Enum kind)
        {
            return comboBox.Items.Cast<object>()
                .Select(c => new ListViewItem(comboBox.GetItemText(c)) { Tag = c, ImageKey = kind.ToString() })
                .ToList();
        }
    }
}
