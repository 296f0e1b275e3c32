using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;
namespace ACR.PRIVONO.TrendReader;

/// <summary>
/// Orders ListViewItems for sorting. Items are first ordered by their integer Tag, then, within
/// equal Tags, by the text of one column. That text is read as a number, a date or a
/// case-insensitive string, depending on the column. The column and the direction are static, so
/// all instances share them, and each comparer built with a column index changes how every comparer
/// sorts.
/// </summary>
internal class CompareLVI : IComparer
{
	protected readonly int NegativeValue = -1;

	private static int ColumnIndex;

	/// <summary>
	/// Descending order is produced by swapping the operands, and it applies to the Tag comparison
	/// as well as to the column text.
	/// </summary>
	private static SortOrder NextOrder;

	public CompareLVI()
	{
		NextOrder = SortOrder.Ascending;
		ColumnIndex = 0;
	}

	/// <summary>
	/// Keeps the shared column and order as they are; it only replaces None with Ascending when
	/// isSortOrderRemembered is true.
	/// </summary>
	public CompareLVI(bool isSortOrderRemembered)
	{
		if (isSortOrderRemembered && NextOrder == SortOrder.None)
		{
			NextOrder = SortOrder.Ascending;
		}
	}

	/// <summary>
	/// The order is set while ColumnIndex still holds the previous column, so building a comparer
	/// for the same column twice flips the direction.
	/// </summary>
	public CompareLVI(int colIndex)
	{
		SortOrderSet(colIndex);
		ColumnIndex = colIndex;
	}

	public int Compare(object x, object y)
	{
		int result = 0;
		SetCompareValue(ref x, ref y, ref result);
		return result;
	}

	/// <summary>
	/// On the same column the direction flips. On a new column, Descending stays Descending, None
	/// becomes Descending and Ascending stays Ascending, so a new column keeps the current
	/// direction.
	/// </summary>
	private void SortOrderSet(int colIndex)
	{
		try
		{
			if (ColumnIndex == colIndex)
			{
				if (NextOrder == SortOrder.Ascending)
				{
					NextOrder = SortOrder.Descending;
				}
				else
				{
					NextOrder = SortOrder.Ascending;
				}
			}
			else if (NextOrder != SortOrder.Ascending)
			{
				NextOrder = SortOrder.Descending;
			}
			else
			{
				NextOrder = SortOrder.Ascending;
			}
		}
		catch (Exception ex)
		{
		}
	}

	/// <summary>
	/// Any exception leaves result at 0, so items with a non-int Tag or unparsable text compare as
	/// equal.
	/// </summary>
	private void SetCompareValue(ref object x, ref object y, ref int result)
	{
		try
		{
			string text = ((ListViewItem)x).SubItems[ColumnIndex].Text;
			string text2 = ((ListViewItem)y).SubItems[ColumnIndex].Text;
			int num = (int)((ListViewItem)x).Tag;
			int num2 = (int)((ListViewItem)y).Tag;
			if (num == num2)
			{
				if (ColumnIndex == 1)
				{
					// Only the text before the first space is kept, so "12 KB" compares as 12.
					// Empty text becomes -1 and sorts before 0 when ascending. Text without a
					// space makes Substring throw, which gives 0.
					if (text.Length > 0)
					{
						text = text.Substring(0, text.IndexOf(" "));
					}
					else
					{
						text = NegativeValue.ToString();
					}
					if (text2.Length > 0)
					{
						text2 = text2.Substring(0, text2.IndexOf(" "));
					}
					else
					{
						text2 = NegativeValue.ToString();
					}
					if (NextOrder != SortOrder.Ascending)
					{
						result = decimal.Compare(Convert.ToDecimal(text2), Convert.ToDecimal(text));
					}
					else
					{
						result = decimal.Compare(Convert.ToDecimal(text), Convert.ToDecimal(text2));
					}
				}
				else if (ColumnIndex == 3 || ColumnIndex == 4)
				{
					if (NextOrder != SortOrder.Ascending)
					{
						result = DateTime.Compare(Convert.ToDateTime(text2), Convert.ToDateTime(text));
					}
					else
					{
						result = DateTime.Compare(Convert.ToDateTime(text), Convert.ToDateTime(text2));
					}
				}
				else if (NextOrder != SortOrder.Ascending)
				{
					result = string.Compare(text2, text, ignoreCase: true, CultureInfo.CurrentCulture);
				}
				else
				{
					result = string.Compare(text, text2, ignoreCase: true, CultureInfo.CurrentCulture);
				}
			}
			else if (NextOrder != SortOrder.Ascending)
			{
				result = decimal.Compare(Convert.ToDecimal(num2), Convert.ToDecimal(num));
			}
			else
			{
				result = decimal.Compare(Convert.ToDecimal(num), Convert.ToDecimal(num2));
			}
		}
		catch (Exception ex)
		{
		}
	}
}
