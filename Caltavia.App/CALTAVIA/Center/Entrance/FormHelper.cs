/*
 * The forms' one message path (ShowMessage shows a message to the user) and the reader of an
 * imported text file (ReadLines gives the stream's lines, in order, or the read's failure).
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CALTAVIA.Entity;

namespace CALTAVIA.Center.Entrance
{
    internal class FormHelper
    {
        /// <summary>
        /// 提示信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ShowMessage(string msg)
        {
            MessageBox.Show(msg);
        }

        /// <summary>
        /// 读取流中的各行（编码按 BOM 识别，默认 UTF-8）；读取出错时为失败，说明为出错信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Result<List<string>> ReadLines(Stream input)
        {
            var result = new Result<List<string>>();
            try
            {
                var lines = new List<string>();
                using (var reader = new StreamReader(input, System.Text.Encoding.UTF8, true, 1024, true))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        lines.Add(line);
                    }
                }
                result.strong(lines);
            }
            catch (Exception ex)
            {
                result.fail(ex.Message);
            }
            return result;
        }
    }
}
