/*
 * Writes display text straight to the XSLT runtime output instead of returning it. de turns a
 * day-of-year and a year into a week number. df repeats a string until it is long enough, then
 * cuts it to a length. dg writes a label for each entry whose ID child matches a given ID. dh
 * writes a value with an optional parenthesised suffix. de and df call themselves to move into the
 * previous year or a longer string.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;
using System.Xml.Schema;
namespace CyreRen {
	public static partial class CV_CCRStyleSheet {
		/// <summary>
		/// Weeks start on Monday, and a partial week counts as week 1 only when it holds four or
		/// more days of the year. A day that falls before week 1 is passed back as the last day of
		/// the previous year.
		/// </summary>
		private static void de(XmlQueryRuntime runtime, double days, IList<XPathItem> year) {
			XmlQueryItemSequence yearSequence = default; XmlQueryOutput output = runtime.Output;
			
			double priorYear = XsltConvert.ToDouble(year) - 1;
			// Gives the weekday of day `days`, from 1 for Monday to 6 for Saturday, with 0 for
			// Sunday. For 1 January 2005, priorYear is 2004: (2004+501-20+5+1) % 7 = 6, which is
			// Saturday.
			double weekday = (priorYear + Math.Floor(priorYear / 4) - Math.Floor(priorYear / 100) + Math.Floor(priorYear / 400) + days) % 7;
			// A Sunday's 0 becomes "7", so weekdays run from 1 to 7. The value goes through a text
			// node and is read back from its Value on the next two lines.
			XPathNavigator weekdayText = runtime.TextRtfConstruction(weekday < 0 || weekday > 0 ? XsltConvert.ToString(weekday) : "7", "file:///c:/Development/TorroVia/GARRALIN/v1.1p11/Objects/VELRIREN/ccr-msc.xsl");
			double week = Math.Floor((days - XsltConvert.ToDouble(weekdayText.Value) + 7) / 7);
			// The remainder is the number of days of this week that fall before day `days`. If
			// four or more of them lie in the year, a partial first week exists and is counted, so
			// 1 is added.
			if (((days - XsltConvert.ToDouble(weekdayText.Value) + 7) % 7) >= 4) {
				output.WriteString(XsltConvert.ToString(week + 1));
				return;
			}
			else if (week < 0 || week > 0) {
				output.WriteString(XsltConvert.ToString(week));
				return;
			}
			else
			{ 
				// Week 0 means the day belongs to the last week of the previous year. For 1
				// January 2005, (1-6+7)=2 gives week 0. The recursion then handles day 366 of
				// 2004, which has weekday 5: (366-5+7)=368, so week 52, and 368 % 7 = 4, so 53 is
				// written.
				double remainder4 = priorYear % 4;
				double remainder100 = priorYear % 100;
				double remainder400 = priorYear % 400;
				// A leap year is divisible by 4 but not by 100, or divisible by 400.
				bool leapYear = (!(remainder4 < 0) && !(remainder4 > 0) && (remainder100 < 0 || remainder100 > 0)) || (!(remainder400 < 0) && !(remainder400 > 0));
				double yearDays = (leapYear ? 1 : 0) + 365;
				yearSequence = XmlQueryItemSequence.CreateOrReuse(yearSequence, XmlILStorageConverter.DoubleToAtomicValue(priorYear, 2, runtime));
				de(runtime, yearDays, yearSequence); return;
			}
		}
		/// <summary>
		/// Each call makes a string of ten copies of chars. Once that is at least `length` long,
		/// the first `length` characters are written.
		/// </summary>
		private static void df(XmlQueryRuntime runtime, XPathNavigator length, string chars) {
			XmlQueryOutput output = runtime.Output; StringConcat repeated = default;
			// When chars is empty, nothing is written, because the string could never grow and the
			// recursion would not end.
			if (chars.Length != 0) {
				repeated.Clear(); repeated.Concat(chars);
				repeated.Concat(chars);
				repeated.Concat(chars);
				repeated.Concat(chars);
				repeated.Concat(chars);
				repeated.Concat(chars);
				repeated.Concat(chars);
				repeated.Concat(chars);
				repeated.Concat(chars);
				repeated.Concat(chars); string result = repeated.GetResult();
				if (XsltConvert.ToDouble(length.Value) <= XsltConvert.ToDouble(result.Length))
				{
					// XsltFunctions.Substring uses XPath rules, so the start index is 1.
					output.WriteString(XsltFunctions.Substring(result, 1, XsltConvert.ToDouble(length.Value))); return;
				}
				else
				{
					// For example, "-" with length 25 becomes 10 characters, then 100, and then 25
					// of them are written.
					df(runtime, length, result); return;
				}
			}
		}
		/// <summary>
		/// Goes through the grandchildren of each top-level element. For each entry that has an ID
		/// child matching any objID value, it writes text chosen by which child structures the
		/// entry has. Output from several matching entries is joined with no separator.
		/// </summary>
		private static void dg(XmlQueryRuntime runtime, XPathNavigator context, IList<XPathNavigator> objID) {
			ElementContentIterator topIterator = default, groupIterator = default, entryIterator = default, idIterator = default;
			ElementContentIterator listIterator = default, itemIterator = default, valueIterator = default;
			XmlQueryNodeSequence nodeSequence = default; XmlQueryOutput output = runtime.Output;
			int[] fieldNames = { 133, 134, 116, 135, 136 };

			// Searches depth first for the first element that follows the named path from start,
			// and returns null when no branch completes the path.
			XPathNavigator FirstNode(XPathNavigator start, int[] path, int depth)
			{
				ElementContentIterator children = default;
				children.Create(start, runtime.GetAtomizedName(path[depth]), runtime.GetAtomizedName(1));
				while (children.MoveNext())
				{
					if (depth == path.Length - 1)
					{
						return children.Current;
					}
					XPathNavigator found = FirstNode(children.Current, path, depth + 1);
					if (found != null)
					{
						return found;
					}
				}
				return null;
			}

			bool Exists(XPathNavigator start, params int[] path)
			{
				return FirstNode(start, path, 0) != null;
			}

			string FirstValue(XPathNavigator start, params int[] path)
			{
				XPathNavigator node = FirstNode(start, path, 0);
				// A missing path yields an empty string, so the callers below still write their
				// separators.
				return node == null ? "" : node.Value;
			}

			XPathNavigator root = SyncToNavigator(null, context); root.MoveToRoot();
			topIterator.Create(root, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
			while (topIterator.MoveNext())
			{
				groupIterator.Create(topIterator.Current, runtime.GetAtomizedName(13), runtime.GetAtomizedName(1));
				while (groupIterator.MoveNext())
				{
					entryIterator.Create(groupIterator.Current, runtime.GetAtomizedName(14), runtime.GetAtomizedName(1));
					while (entryIterator.MoveNext())
					{
						XPathNavigator entry = entryIterator.Current;
						bool matched = false;
						// The break only leaves the while loop; the for loop then stops because of
						// its !matched condition.
						for (int index = 0; index < objID.Count && !matched; index++)
						{
							XPathNavigator id = objID[index];
							idIterator.Create(entry, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1));
							while (idIterator.MoveNext())
							{
								if (string.Equals(id.Value, idIterator.Current.Value))
								{
									matched = true;
									break;
								}
							}
						}
						if (!matched)
						{
							continue;
						}

						if (!Exists(entry, 16))
						{
							if (!Exists(entry, 120))
							{
								if (!Exists(entry, 121))
								{
									// When none of the three structures exists, the first objID
									// node is written, in document order once duplicates are
									// removed.
									IList<XPathNavigator> ids = objID.Count > 1 ? runtime.DocOrderDistinct(objID) : objID;
									output.WriteString(ids.Count > 0 ? ids[0].Value : "");
								}
								else
								{
									// Writes the first value followed by a space, then the
									// optional second value with a space, then the optional third
									// value in parentheses.
									output.WriteString(FirstValue(entry, 121, 113));
									output.WriteString(" ");
									if (Exists(entry, 121, 122))
									{
										output.WriteString(FirstValue(entry, 121, 122));
										output.WriteString(" ");
									}
									if (Exists(entry, 121, 20))
									{
										output.WriteString("(");
										output.WriteString(FirstValue(entry, 121, 20));
										output.WriteString(")");
									}
								}
							}
							else
							{
								output.WriteString(FirstValue(entry, 120, 113));
							}
						}
						else if (Exists(entry, 16, 113, 114))
						{
							output.WriteString(FirstValue(entry, 16, 113, 114));
						}
						else if (Exists(entry, 16, 113, 115))
						{
							// Each of the five fields gets a trailing space, even when the field
							// is empty.
							foreach (int field in fieldNames)
							{
								output.WriteString(FirstValue(entry, 16, 113, 115, field));
								output.WriteString(" ");
							}
						}
						else if (Exists(entry, 16, 113, 131))
						{
							foreach (int field in fieldNames)
							{
								output.WriteString(FirstValue(entry, 16, 113, 131, field));
								output.WriteString(" ");
							}
						}
						else if (Exists(entry, 16, 113, 132))
						{
							// Gathers every matching node from every list, not just the first, and
							// gives each one the same five-field layout.
							nodeSequence = XmlQueryNodeSequence.CreateOrReuse(nodeSequence);
							listIterator.Create(entry, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
							while (listIterator.MoveNext())
							{
								itemIterator.Create(listIterator.Current, runtime.GetAtomizedName(113), runtime.GetAtomizedName(1));
								while (itemIterator.MoveNext())
								{
									valueIterator.Create(itemIterator.Current, runtime.GetAtomizedName(132), runtime.GetAtomizedName(1));
									while (valueIterator.MoveNext())
									{
										nodeSequence.AddClone(valueIterator.Current);
									}
								}
							}
							for (int index = 0; index < nodeSequence.Count; index++)
							{
								XPathNavigator node = nodeSequence[index];
								foreach (int field in fieldNames)
								{
									output.WriteString(FirstValue(node, field));
									output.WriteString(" ");
								}
								// Puts a br element between items but not after the last one.
								if (index + 1 != nodeSequence.Count)
								{
									output.WriteStartElementLocalName("br");
									output.WriteEndElement();
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Writes the first child's value, or nothing. If a suffix child exists, it adds "
		/// (suffix)" and then a newline and two tabs.
		/// </summary>
		private static void dh(XmlQueryRuntime runtime, XPathNavigator context) {
			ElementContentIterator valueIterator = default, suffixTestIterator = default, suffixIterator = default; XmlQueryOutput output = runtime.Output; 
			valueIterator.Create(context, runtime.GetAtomizedName(29), runtime.GetAtomizedName(1));
			output.WriteString(!valueIterator.MoveNext() ? "" : valueIterator.Current.Value); 
			suffixTestIterator.Create(context, runtime.GetAtomizedName(137), runtime.GetAtomizedName(1));
			if (suffixTestIterator.MoveNext())
			{
				output.WriteString(" ");
				output.WriteString("(");
				// A new iterator is started to read the same first suffix child that was already
				// found by the test above.
				suffixIterator.Create(context, runtime.GetAtomizedName(137), runtime.GetAtomizedName(1));
				output.WriteString(!suffixIterator.MoveNext() ? "" : suffixIterator.Current.Value);
				output.WriteString(")\n\t\t");
			}
		}
	}
}
