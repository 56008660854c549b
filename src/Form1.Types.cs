/*
 * Provides nested helpers for the form: a comparer that sorts list view rows by one column, enums
 * for process exit codes and for whether volumes or disks are shown, and a lookup that turns a GPT
 * marker string into a blank-or-set flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Management;
using System.Windows.Forms;

using Microsoft.Dism;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Wim;

namespace DISM_Tool
{
    public partial class Form1 : Form
    {
        public class ListViewComparer : IComparer
        {
            private int m_ColumnNumber;
            private SortOrder m_SortOrder;

            public ListViewComparer(int column_number, SortOrder sort_order)
            {
                m_ColumnNumber = column_number;
                m_SortOrder = sort_order;
            }

            /// <summary>
            /// Casts both arguments to ListViewItem, so the comparer must only be given list view
            /// items.
            /// </summary>
            public int Compare(object x, object y)
            {
                var item_x = (ListViewItem)x;
                var item_y = (ListViewItem)y;

                // A row with too few subitems compares as if its cell were empty, so short rows
                // sort together rather than throwing.
                string string_x = item_x.SubItems.Count > m_ColumnNumber ? item_x.SubItems[m_ColumnNumber].Text : string.Empty;
                string string_y = item_y.SubItems.Count > m_ColumnNumber ? item_y.SubItems[m_ColumnNumber].Text : string.Empty;

                if (m_SortOrder == SortOrder.Ascending)
                {
                    // Numbers are compared by value when both cells parse, so "9" sorts before
                    // "10", unlike plain text order.
                    if (Versioned.IsNumeric(string_x) && Versioned.IsNumeric(string_y))
                        return Conversion.Val(string_x).CompareTo(Conversion.Val(string_y));

                    // Dates are tried only when the pair is not both numeric; mixed pairs fall
                    // through to culture-sensitive text comparison.
                    if (Information.IsDate(string_x) && Information.IsDate(string_y))
                        return DateTime.Parse(string_x).CompareTo(DateTime.Parse(string_y));

                    return string.Compare(string_x, string_y);
                }
                else
                {
                    // Descending order swaps the operands of each comparison rather than negating
                    // the result.
                    if (Versioned.IsNumeric(string_x) && Versioned.IsNumeric(string_y))
                        return Conversion.Val(string_y).CompareTo(Conversion.Val(string_x));

                    if (Information.IsDate(string_x) && Information.IsDate(string_y))
                        return DateTime.Parse(string_y).CompareTo(DateTime.Parse(string_x));

                    return string.Compare(string_y, string_x);
                }
            }
        }

        public enum ProcessExitCode
        {
            Ok = 0,
            Error = 1,
            ErrorRun = 2,
            ErrorVolumeNotMounted = 3,
            ErrorInvalidVolume = 4,
            ErrorVolumeMounted = 5,
            ErrorParse = 6,
            ErrorNullVolumes = 7,
            ErrorTestOutput = 8,
            ErrorFileSystemNull = 9,
            ErrorUnitSizeNull = 10,
        }

        public enum MediaTypeToShow
        {
            VOLUME,
            DISK
        }
    }

    internal sealed class GPTTypeExtension
    {
        public enum GPTType
        {
            Blank,
            Set,
        }

        private static readonly Dictionary<string, GPTType> gpt = new Dictionary<string, GPTType>()
        {
            { "", GPTType.Blank },
            { "*", GPTType.Set }
        };

        /// <summary>
        /// Only the two keys in the table are accepted; any other string, or null, makes the
        /// dictionary indexer throw.
        /// </summary>
        public static GPTType Parse(string type)
        {
            return gpt[type];
        }
    }
}
