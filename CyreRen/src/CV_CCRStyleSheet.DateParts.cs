/*
 * Splits a date or time string into year, month, day, hour, minute, second and zone, then passes
 * those parts with a pattern node to dd, capturing whatever dd writes as a temporary fragment.
 * Recognised shapes are tried in a fixed order: "---DD", then "--MM-DD", then a value with an
 * optional sign and zone that is either "hh:mm:ss" or starts with a four-digit year followed by
 * "-MM", "-MM-DD" or "-MM-DDThh:mm:ss". Parts a shape lacks are filled with the string "NaN" or
 * with defaults: month and day 1, time 0. Input that fails any shape or range test reaches no dd
 * call, so only an empty string is written to the caller's output.
 */
namespace CyreRen {
    using System;
    using System.Xml.Schema;
    using System.Xml.Xsl;
    using System.Xml.Xsl.Runtime;
    using System.Xml.XPath;
    using System.CodeDom.Compiler;

    public static partial class CV_CCRStyleSheet
    {
        /// <summary>
        /// At most one dd call happens for a given input, because the branches below exclude each
        /// other; the caller's output receives a single string and nothing else.
        /// </summary>
        private static void dc(XmlQueryRuntime runtime, XPathNavigator dateTime, XPathNavigator pattern)
        {
            XmlQueryOutput output = runtime.Output;
            // StartRtfConstruction replaces output through its out parameter, so the writer active
            // on entry must be kept here; the last line writes the captured text to it after the
            // fragment is closed.
            XmlQueryOutput parentOutput = output;
            // From here until EndRtfConstruction, anything written during the dd calls goes into a
            // temporary result tree fragment instead of the caller's output; the string argument
            // serves as the fragment's base URI.
            runtime.StartRtfConstruction("file:///c:/Development/TorroVia/GARRALIN/v1.1p11/Objects/VELRIREN/ccr-msc.xsl", out output);
            // Every holder starts as default, so each CreateOrReuse below builds a fresh sequence;
            // each branch has its own set, which keeps the branches from touching each other's
            // values.
            XmlQueryItemSequence gDayYearSeq = default, gDayMonthSeq = default, gDayDaySeq = default, gDayHourSeq = default, gDayMinuteSeq = default, gDaySecondSeq = default, gDayZoneSeq = default;
            XmlQueryNodeSequence gDayPatternSeq = default;
            XmlQueryItemSequence gMonthDayYearSeq = default, gMonthDayMonthSeq = default, gMonthDayDaySeq = default, gMonthDayHourSeq = default, gMonthDayMinuteSeq = default, gMonthDaySecondSeq = default, gMonthDayZoneSeq = default;
            XmlQueryNodeSequence gMonthDayPatternSeq = default;
            bool isNegative;
            XPathNavigator unsignedValue;
            double unsignedLength;
            XPathNavigator zoneNode;
            string dateTimePart;
            double dateTimeLength;
            string timeHourText, timeMinuteText, timeSecondText;
            XmlQueryItemSequence timeYearSeq = default, timeMonthSeq = default, timeDaySeq = default, timeHourSeq = default, timeMinuteSeq = default, timeSecondSeq = default;
            XmlQueryNodeSequence timeZoneSeq = default, timePatternSeq = default;
            double year;
            XmlQueryItemSequence gYearYearSeq = default, gYearMonthSeq = default, gYearDaySeq = default, gYearHourSeq = default, gYearMinuteSeq = default, gYearSecondSeq = default;
            XmlQueryNodeSequence gYearZoneSeq = default, gYearPatternSeq = default;
            string monthText;
            XmlQueryItemSequence gYearMonthYearSeq = default, gYearMonthMonthSeq = default, gYearMonthDaySeq = default, gYearMonthHourSeq = default, gYearMonthMinuteSeq = default, gYearMonthSecondSeq = default;
            XmlQueryNodeSequence gYearMonthZoneSeq = default, gYearMonthPatternSeq = default;
            string dayText;
            XmlQueryItemSequence dateYearSeq = default, dateMonthSeq = default, dateDaySeq = default, dateHourSeq = default, dateMinuteSeq = default, dateSecondSeq = default;
            XmlQueryNodeSequence dateZoneSeq = default, datePatternSeq = default;
            string hourText, minuteText, secondText;
            XmlQueryItemSequence dateTimeYearSeq = default, dateTimeMonthSeq = default, dateTimeDaySeq = default, dateTimeHourSeq = default, dateTimeMinuteSeq = default, dateTimeSecondSeq = default;
            XmlQueryNodeSequence dateTimeZoneSeq = default, dateTimePatternSeq = default;
            // "---" must be tested before "--", because a day-only value such as "---15" also
            // starts with "--" and would otherwise be parsed as month and day.
            if (XsltFunctions.StartsWith(dateTime.Value, "---"))
            {
                XmlQueryRuntime gDayRuntime = runtime;
                gDayYearSeq = XmlQueryItemSequence.CreateOrReuse(gDayYearSeq, (XPathItem)XmlILStorageConverter.StringToAtomicValue("NaN", 1, runtime));
                XmlQueryItemSequence gDayYear = gDayYearSeq;
                gDayMonthSeq = XmlQueryItemSequence.CreateOrReuse(gDayMonthSeq, (XPathItem)XmlILStorageConverter.StringToAtomicValue("NaN", 1, runtime));
                XmlQueryItemSequence gDayMonth = gDayMonthSeq;
                // XPath substring positions are 1-based, so characters 4-5 hold the day: "---15"
                // gives 15. Any text after the day, a zone included, is not read, and the zone
                // passed on is the fixed "Z".
                gDayDaySeq = XmlQueryItemSequence.CreateOrReuse(gDayDaySeq, (XPathItem)XmlILStorageConverter.DoubleToAtomicValue(XsltConvert.ToDouble(XsltFunctions.Substring(dateTime.Value, 4, 2)), 2, runtime));
                XmlQueryItemSequence gDayDay = gDayDaySeq;
                gDayHourSeq = XmlQueryItemSequence.CreateOrReuse(gDayHourSeq, (XPathItem)XmlILStorageConverter.DoubleToAtomicValue(0, 2, runtime));
                XmlQueryItemSequence gDayHour = gDayHourSeq;
                gDayMinuteSeq = XmlQueryItemSequence.CreateOrReuse(gDayMinuteSeq, (XPathItem)XmlILStorageConverter.DoubleToAtomicValue(0, 2, runtime));
                XmlQueryItemSequence gDayMinute = gDayMinuteSeq;
                gDaySecondSeq = XmlQueryItemSequence.CreateOrReuse(gDaySecondSeq, (XPathItem)XmlILStorageConverter.DoubleToAtomicValue(0, 2, runtime));
                XmlQueryItemSequence gDaySecond = gDaySecondSeq;
                gDayZoneSeq = XmlQueryItemSequence.CreateOrReuse(gDayZoneSeq, (XPathItem)XmlILStorageConverter.StringToAtomicValue("Z", 1, runtime));
                XmlQueryItemSequence gDayZone = gDayZoneSeq;
                gDayPatternSeq = XmlQueryNodeSequence.CreateOrReuse(gDayPatternSeq, pattern);
                // Year and month reach dd as "NaN" strings and the time parts as 0.
                dd(gDayRuntime, gDayYear, gDayMonth, gDayDay, gDayHour, gDayMinute, gDaySecond, gDayZone, gDayPatternSeq);
            }
            else if (XsltFunctions.StartsWith(dateTime.Value, "--"))
            {
                XmlQueryRuntime gMonthDayRuntime = runtime;
                gMonthDayYearSeq = XmlQueryItemSequence.CreateOrReuse(gMonthDayYearSeq, (XPathItem)XmlILStorageConverter.StringToAtomicValue("NaN", 1, runtime));
                XmlQueryItemSequence gMonthDayYear = gMonthDayYearSeq;
                // For "--11-20" the month comes from characters 3-4 (11) and the day from 6-7
                // (20); both are converted to numbers, so non-digit text becomes NaN rather than
                // being rejected here.
                gMonthDayMonthSeq = XmlQueryItemSequence.CreateOrReuse(gMonthDayMonthSeq, (XPathItem)XmlILStorageConverter.DoubleToAtomicValue(XsltConvert.ToDouble(XsltFunctions.Substring(dateTime.Value, 3, 2)), 2, runtime));
                XmlQueryItemSequence gMonthDayMonth = gMonthDayMonthSeq;
                gMonthDayDaySeq = XmlQueryItemSequence.CreateOrReuse(gMonthDayDaySeq, (XPathItem)XmlILStorageConverter.DoubleToAtomicValue(XsltConvert.ToDouble(XsltFunctions.Substring(dateTime.Value, 6, 2)), 2, runtime));
                XmlQueryItemSequence gMonthDayDay = gMonthDayDaySeq;
                gMonthDayHourSeq = XmlQueryItemSequence.CreateOrReuse(gMonthDayHourSeq, (XPathItem)XmlILStorageConverter.DoubleToAtomicValue(0, 2, runtime));
                XmlQueryItemSequence gMonthDayHour = gMonthDayHourSeq;
                gMonthDayMinuteSeq = XmlQueryItemSequence.CreateOrReuse(gMonthDayMinuteSeq, (XPathItem)XmlILStorageConverter.DoubleToAtomicValue(0, 2, runtime));
                XmlQueryItemSequence gMonthDayMinute = gMonthDayMinuteSeq;
                gMonthDaySecondSeq = XmlQueryItemSequence.CreateOrReuse(gMonthDaySecondSeq, (XPathItem)XmlILStorageConverter.DoubleToAtomicValue(0, 2, runtime));
                XmlQueryItemSequence gMonthDaySecond = gMonthDaySecondSeq;
                gMonthDayZoneSeq = XmlQueryItemSequence.CreateOrReuse(gMonthDayZoneSeq, (XPathItem)XmlILStorageConverter.StringToAtomicValue("Z", 1, runtime));
                XmlQueryItemSequence gMonthDayZone = gMonthDayZoneSeq;
                gMonthDayPatternSeq = XmlQueryNodeSequence.CreateOrReuse(gMonthDayPatternSeq, pattern);
                // As in the day-only branch, the zone is fixed at "Z" and the year is "NaN".
                dd(gMonthDayRuntime, gMonthDayYear, gMonthDayMonth, gMonthDayDay, gMonthDayHour, gMonthDayMinute, gMonthDaySecond, gMonthDayZone, gMonthDayPatternSeq);
            }
            else
            {
                // Only a leading "-" makes the value negative; a leading "+" is removed on the
                // next line but leaves this flag false.
                isNegative = XsltFunctions.StartsWith(dateTime.Value, "-");
                // Holds the text with one leading sign character removed: "-0044-03-15" becomes
                // "0044-03-15", "+2026" becomes "2026", and unsigned text is kept whole. Later
                // steps read it through the node's Value.
                unsignedValue = runtime.TextRtfConstruction((!isNegative) && (!XsltFunctions.StartsWith(dateTime.Value, "+")) ? dateTime.Value : XsltFunctions.Substring(dateTime.Value, 2), "file:///c:/Development/TorroVia/GARRALIN/v1.1p11/Objects/VELRIREN/ccr-msc.xsl");
                // Kept as a double because the XPath substring helpers take double positions; the
                // zone offsets below are computed from it.
                unsignedLength = XsltConvert.ToDouble(unsignedValue.Value.Length);
                // If the last character is "Z", the zone is "Z". Otherwise the zone is the last six
                // characters when they read "+hh:mm" or "-hh:mm", else empty (no zone), since XPath
                // substring is 1-based and runs from length minus 5 to the end. For "10:30:00+05:30"
                // (length 14) it starts at 9 and yields "+05:30"; "2026-11-20" and "10:30:00" have none.
                zoneNode = runtime.TextRtfConstruction(!string.Equals(XsltFunctions.Substring(unsignedValue.Value, unsignedLength), "Z") ? ((string.Equals(XsltFunctions.Substring(unsignedValue.Value, (unsignedLength - 5), 1), "+") || string.Equals(XsltFunctions.Substring(unsignedValue.Value, (unsignedLength - 5), 1), "-")) && string.Equals(XsltFunctions.Substring(unsignedValue.Value, (unsignedLength - 2), 1), ":") ? XsltFunctions.Substring(unsignedValue.Value, (unsignedLength - 5)) : "") : "Z", "file:///c:/Development/TorroVia/GARRALIN/v1.1p11/Objects/VELRIREN/ccr-msc.xsl");
                // A zone is accepted when it is absent, is "Z", or has hours (characters 2-3) of
                // at most 23 and minutes (5-6) of at most 59: "+05:30" passes, "+25:00" fails.
                // Non-digit text converts to NaN, which fails both comparisons, so a rejected zone
                // leads to no dd call at all.
                if ((zoneNode.Value.Length == 0) || string.Equals(zoneNode.Value, "Z") || ((XsltConvert.ToDouble(XsltFunctions.Substring(zoneNode.Value, 2, 2)) <= 23) && (XsltConvert.ToDouble(XsltFunctions.Substring(zoneNode.Value, 5, 2)) <= 59)))
                {
                    // Removes the zone from the end: "2026-11-20T10:30:00+05:30" has length 25 and
                    // a zone of length 6, leaving the first 19 characters, "2026-11-20T10:30:00".
                    // With no zone the whole text is kept.
                    dateTimePart = XsltFunctions.Substring(unsignedValue.Value, 1, (unsignedLength - XsltConvert.ToDouble(zoneNode.Value.Length)));
                    dateTimeLength = XsltConvert.ToDouble(dateTimePart.Length);
                    // A time-only value has ':' at positions 3 and 6, as in "10:30:00"; every
                    // dated form has a digit at position 3 and goes to the year path instead.
                    if (string.Equals(XsltFunctions.Substring(dateTimePart, 3, 1), ":") && string.Equals(XsltFunctions.Substring(dateTimePart, 6, 1), ":"))
                    {
                        timeHourText = XsltFunctions.Substring(dateTimePart, 1, 2);
                        timeMinuteText = XsltFunctions.Substring(dateTimePart, 4, 2);
                        // Seconds run to the end of the text, so a fraction such as "05.25" stays
                        // in the string and is compared below as 5.25.
                        timeSecondText = XsltFunctions.Substring(dateTimePart, 7);
                        // Only upper bounds are compared, and NaN from any non-numeric field fails
                        // its comparison and produces no output. Seconds may reach 60, while
                        // minutes stop at 59.
                        if (((XsltConvert.ToDouble(timeHourText) <= 23) && (XsltConvert.ToDouble(timeMinuteText) <= 59)) && (XsltConvert.ToDouble(timeSecondText) <= 60))
                        {
                            XmlQueryRuntime timeRuntime = runtime;
                            // A time-only value has no date, so year, month and day all go to dd
                            // as "NaN".
                            timeYearSeq = XmlQueryItemSequence.CreateOrReuse(timeYearSeq, (XPathItem)XmlILStorageConverter.StringToAtomicValue("NaN", 1, runtime));
                            XmlQueryItemSequence timeYear = timeYearSeq;
                            timeMonthSeq = XmlQueryItemSequence.CreateOrReuse(timeMonthSeq, (XPathItem)XmlILStorageConverter.StringToAtomicValue("NaN", 1, runtime));
                            XmlQueryItemSequence timeMonth = timeMonthSeq;
                            timeDaySeq = XmlQueryItemSequence.CreateOrReuse(timeDaySeq, (XPathItem)XmlILStorageConverter.StringToAtomicValue("NaN", 1, runtime));
                            XmlQueryItemSequence timeDay = timeDaySeq;
                            // Hour, minute and second are passed as the matched text, not as
                            // converted numbers, so leading zeros and any fraction reach dd
                            // unchanged.
                            timeHourSeq = XmlQueryItemSequence.CreateOrReuse(timeHourSeq, (XPathItem)XmlILStorageConverter.StringToAtomicValue(timeHourText, 1, runtime));
                            XmlQueryItemSequence timeHour = timeHourSeq;
                            timeMinuteSeq = XmlQueryItemSequence.CreateOrReuse(timeMinuteSeq, (XPathItem)XmlILStorageConverter.StringToAtomicValue(timeMinuteText, 1, runtime));
                            XmlQueryItemSequence timeMinute = timeMinuteSeq;
                            timeSecondSeq = XmlQueryItemSequence.CreateOrReuse(timeSecondSeq, (XPathItem)XmlILStorageConverter.StringToAtomicValue(timeSecondText, 1, runtime));
                            XmlQueryItemSequence timeSecond = timeSecondSeq;
                            // Unlike the day-only and month-day forms, the zone parsed above goes
                            // on as a node, and it may be empty.
                            timeZoneSeq = XmlQueryNodeSequence.CreateOrReuse(timeZoneSeq, zoneNode);
                            XmlQueryNodeSequence timeZone = timeZoneSeq;
                            timePatternSeq = XmlQueryNodeSequence.CreateOrReuse(timePatternSeq, pattern);
                            dd(timeRuntime, timeYear, timeMonth, timeDay, timeHour, timeMinute, timeSecond, timeZone, timePatternSeq);
                        }
                    }
                    else
                    {
                        // The multiplier is 1 when positive and -1 when negative (1 * -2 + 1).
                        // "-0044" gives 44 * -1 = -44. Only the first four characters are read, so
                        // "12026" reads as 1202 and then fails the shape tests that follow.
                        year = XsltConvert.ToDouble(XsltFunctions.Substring(dateTimePart, 1, 4)) * ((!isNegative ? 0 : 1) * -2 + 1);
                        // Year 0 and NaN both fail both comparisons, so "0000-01-01" or a
                        // non-numeric year produces no output.
                        if ((year < 0) || (year > 0))
                        {
                            // Exactly four characters means a year alone: month and day default to
                            // 1 and the time to 0, and the year goes on as the signed number.
                            if (dateTimeLength == 4)
                            {
                                XmlQueryRuntime gYearRuntime = runtime;
                                gYearYearSeq = XmlQueryItemSequence.CreateOrReuse(gYearYearSeq, (XPathItem)XmlILStorageConverter.DoubleToAtomicValue(year, 2, runtime));
                                XmlQueryItemSequence gYearYear = gYearYearSeq;
                                gYearMonthSeq = XmlQueryItemSequence.CreateOrReuse(gYearMonthSeq, (XPathItem)XmlILStorageConverter.DoubleToAtomicValue(1, 2, runtime));
                                XmlQueryItemSequence gYearMonth = gYearMonthSeq;
                                gYearDaySeq = XmlQueryItemSequence.CreateOrReuse(gYearDaySeq, (XPathItem)XmlILStorageConverter.DoubleToAtomicValue(1, 2, runtime));
                                XmlQueryItemSequence gYearDay = gYearDaySeq;
                                gYearHourSeq = XmlQueryItemSequence.CreateOrReuse(gYearHourSeq, (XPathItem)XmlILStorageConverter.DoubleToAtomicValue(0, 2, runtime));
                                XmlQueryItemSequence gYearHour = gYearHourSeq;
                                gYearMinuteSeq = XmlQueryItemSequence.CreateOrReuse(gYearMinuteSeq, (XPathItem)XmlILStorageConverter.DoubleToAtomicValue(0, 2, runtime));
                                XmlQueryItemSequence gYearMinute = gYearMinuteSeq;
                                gYearSecondSeq = XmlQueryItemSequence.CreateOrReuse(gYearSecondSeq, (XPathItem)XmlILStorageConverter.DoubleToAtomicValue(0, 2, runtime));
                                XmlQueryItemSequence gYearSecond = gYearSecondSeq;
                                gYearZoneSeq = XmlQueryNodeSequence.CreateOrReuse(gYearZoneSeq, zoneNode);
                                XmlQueryNodeSequence gYearZone = gYearZoneSeq;
                                gYearPatternSeq = XmlQueryNodeSequence.CreateOrReuse(gYearPatternSeq, pattern);
                                dd(gYearRuntime, gYearYear, gYearMonth, gYearDay, gYearHour, gYearMinute, gYearSecond, gYearZone, gYearPatternSeq);
                            }
                            else if (string.Equals(XsltFunctions.Substring(dateTimePart, 5, 1), "-"))
                            {
                                // The month is taken from characters 6-7 and kept as text for dd.
                                monthText = XsltFunctions.Substring(dateTimePart, 6, 2);
                                // A non-numeric month converts to NaN and fails this comparison.
                                if (XsltConvert.ToDouble(monthText) <= 12)
                                {
                                    // Length 7 means year and month only, as in "2026-11"; the day
                                    // defaults to 1 and the time to 0.
                                    if (dateTimeLength == 7)
                                    {
                                        XmlQueryRuntime gYearMonthRuntime = runtime;
                                        gYearMonthYearSeq = XmlQueryItemSequence.CreateOrReuse(gYearMonthYearSeq, (XPathItem)XmlILStorageConverter.DoubleToAtomicValue(year, 2, runtime));
                                        XmlQueryItemSequence gYearMonthYear = gYearMonthYearSeq;
                                        // The month goes to dd as its text, while the year goes as
                                        // the signed number computed above.
                                        gYearMonthMonthSeq = XmlQueryItemSequence.CreateOrReuse(gYearMonthMonthSeq, (XPathItem)XmlILStorageConverter.StringToAtomicValue(monthText, 1, runtime));
                                        XmlQueryItemSequence gYearMonthMonth = gYearMonthMonthSeq;
                                        gYearMonthDaySeq = XmlQueryItemSequence.CreateOrReuse(gYearMonthDaySeq, (XPathItem)XmlILStorageConverter.DoubleToAtomicValue(1, 2, runtime));
                                        XmlQueryItemSequence gYearMonthDay = gYearMonthDaySeq;
                                        gYearMonthHourSeq = XmlQueryItemSequence.CreateOrReuse(gYearMonthHourSeq, (XPathItem)XmlILStorageConverter.DoubleToAtomicValue(0, 2, runtime));
                                        XmlQueryItemSequence gYearMonthHour = gYearMonthHourSeq;
                                        gYearMonthMinuteSeq = XmlQueryItemSequence.CreateOrReuse(gYearMonthMinuteSeq, (XPathItem)XmlILStorageConverter.DoubleToAtomicValue(0, 2, runtime));
                                        XmlQueryItemSequence gYearMonthMinute = gYearMonthMinuteSeq;
                                        gYearMonthSecondSeq = XmlQueryItemSequence.CreateOrReuse(gYearMonthSecondSeq, (XPathItem)XmlILStorageConverter.DoubleToAtomicValue(0, 2, runtime));
                                        XmlQueryItemSequence gYearMonthSecond = gYearMonthSecondSeq;
                                        gYearMonthZoneSeq = XmlQueryNodeSequence.CreateOrReuse(gYearMonthZoneSeq, zoneNode);
                                        XmlQueryNodeSequence gYearMonthZone = gYearMonthZoneSeq;
                                        gYearMonthPatternSeq = XmlQueryNodeSequence.CreateOrReuse(gYearMonthPatternSeq, pattern);
                                        dd(gYearMonthRuntime, gYearMonthYear, gYearMonthMonth, gYearMonthDay, gYearMonthHour, gYearMonthMinute, gYearMonthSecond, gYearMonthZone, gYearMonthPatternSeq);
                                    }
                                    else if (string.Equals(XsltFunctions.Substring(dateTimePart, 8, 1), "-"))
                                    {
                                        dayText = XsltFunctions.Substring(dateTimePart, 9, 2);
                                        // The day is taken from characters 9-10 and compared with
                                        // 31 for every month.
                                        if (XsltConvert.ToDouble(dayText) <= 31)
                                        {
                                            // Length 10 means a plain date, as in "2026-11-20";
                                            // hour, minute and second default to 0.
                                            if (dateTimeLength == 10)
                                            {
                                                XmlQueryRuntime dateRuntime = runtime;
                                                dateYearSeq = XmlQueryItemSequence.CreateOrReuse(dateYearSeq, (XPathItem)XmlILStorageConverter.DoubleToAtomicValue(year, 2, runtime));
                                                XmlQueryItemSequence dateYear = dateYearSeq;
                                                dateMonthSeq = XmlQueryItemSequence.CreateOrReuse(dateMonthSeq, (XPathItem)XmlILStorageConverter.StringToAtomicValue(monthText, 1, runtime));
                                                XmlQueryItemSequence dateMonth = dateMonthSeq;
                                                // Month and day go on as text and the year as the
                                                // signed number, the same split used in the
                                                // year-month branch.
                                                dateDaySeq = XmlQueryItemSequence.CreateOrReuse(dateDaySeq, (XPathItem)XmlILStorageConverter.StringToAtomicValue(dayText, 1, runtime));
                                                XmlQueryItemSequence dateDay = dateDaySeq;
                                                dateHourSeq = XmlQueryItemSequence.CreateOrReuse(dateHourSeq, (XPathItem)XmlILStorageConverter.DoubleToAtomicValue(0, 2, runtime));
                                                XmlQueryItemSequence dateHour = dateHourSeq;
                                                dateMinuteSeq = XmlQueryItemSequence.CreateOrReuse(dateMinuteSeq, (XPathItem)XmlILStorageConverter.DoubleToAtomicValue(0, 2, runtime));
                                                XmlQueryItemSequence dateMinute = dateMinuteSeq;
                                                dateSecondSeq = XmlQueryItemSequence.CreateOrReuse(dateSecondSeq, (XPathItem)XmlILStorageConverter.DoubleToAtomicValue(0, 2, runtime));
                                                XmlQueryItemSequence dateSecond = dateSecondSeq;
                                                dateZoneSeq = XmlQueryNodeSequence.CreateOrReuse(dateZoneSeq, zoneNode);
                                                XmlQueryNodeSequence dateZone = dateZoneSeq;
                                                datePatternSeq = XmlQueryNodeSequence.CreateOrReuse(datePatternSeq, pattern);
                                                dd(dateRuntime, dateYear, dateMonth, dateDay, dateHour, dateMinute, dateSecond, dateZone, datePatternSeq);
                                            }
                                            else if (string.Equals(XsltFunctions.Substring(dateTimePart, 11, 1), "T") && string.Equals(XsltFunctions.Substring(dateTimePart, 14, 1), ":") && string.Equals(XsltFunctions.Substring(dateTimePart, 17, 1), ":"))
                                            {
                                                // In "2026-11-20T10:30:00" the hour is characters
                                                // 12-13 ("10") and the minute 15-16 ("30"); the
                                                // seconds run from 18 to the end, so a fraction such
                                                // as "00.5" is kept.
                                                hourText = XsltFunctions.Substring(dateTimePart, 12, 2);
                                                minuteText = XsltFunctions.Substring(dateTimePart, 15, 2);
                                                secondText = XsltFunctions.Substring(dateTimePart, 18);
                                                // These are the same bounds as the time-only branch:
                                                // hour at most 23, minute at most 59, second at most
                                                // 60, with NaN failing each one.
                                                if (((XsltConvert.ToDouble(hourText) <= 23) && (XsltConvert.ToDouble(minuteText) <= 59)) && (XsltConvert.ToDouble(secondText) <= 60))
                                                {
                                                    XmlQueryRuntime dateTimeRuntime = runtime;
                                                    // The year stays the signed number, while the other
                                                    // five parts go on as matched text.
                                                    dateTimeYearSeq = XmlQueryItemSequence.CreateOrReuse(dateTimeYearSeq, (XPathItem)XmlILStorageConverter.DoubleToAtomicValue(year, 2, runtime));
                                                    XmlQueryItemSequence dateTimeYear = dateTimeYearSeq;
                                                    dateTimeMonthSeq = XmlQueryItemSequence.CreateOrReuse(dateTimeMonthSeq, (XPathItem)XmlILStorageConverter.StringToAtomicValue(monthText, 1, runtime));
                                                    XmlQueryItemSequence dateTimeMonth = dateTimeMonthSeq;
                                                    dateTimeDaySeq = XmlQueryItemSequence.CreateOrReuse(dateTimeDaySeq, (XPathItem)XmlILStorageConverter.StringToAtomicValue(dayText, 1, runtime));
                                                    XmlQueryItemSequence dateTimeDay = dateTimeDaySeq;
                                                    dateTimeHourSeq = XmlQueryItemSequence.CreateOrReuse(dateTimeHourSeq, (XPathItem)XmlILStorageConverter.StringToAtomicValue(hourText, 1, runtime));
                                                    XmlQueryItemSequence dateTimeHour = dateTimeHourSeq;
                                                    dateTimeMinuteSeq = XmlQueryItemSequence.CreateOrReuse(dateTimeMinuteSeq, (XPathItem)XmlILStorageConverter.StringToAtomicValue(minuteText, 1, runtime));
                                                    XmlQueryItemSequence dateTimeMinute = dateTimeMinuteSeq;
                                                    dateTimeSecondSeq = XmlQueryItemSequence.CreateOrReuse(dateTimeSecondSeq, (XPathItem)XmlILStorageConverter.StringToAtomicValue(secondText, 1, runtime));
                                                    XmlQueryItemSequence dateTimeSecond = dateTimeSecondSeq;
                                                    // The zone node from the split above goes on
                                                    // unchanged, so it is empty, "Z", or a checked
                                                    // "+hh:mm" or "-hh:mm".
                                                    dateTimeZoneSeq = XmlQueryNodeSequence.CreateOrReuse(dateTimeZoneSeq, zoneNode);
                                                    XmlQueryNodeSequence dateTimeZone = dateTimeZoneSeq;
                                                    dateTimePatternSeq = XmlQueryNodeSequence.CreateOrReuse(dateTimePatternSeq, pattern);
                                                    dd(dateTimeRuntime, dateTimeYear, dateTimeMonth, dateTimeDay, dateTimeHour, dateTimeMinute, dateTimeSecond, dateTimeZone, dateTimePatternSeq);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Closes the fragment; the out parameter puts the writer active before
            // StartRtfConstruction back into output.
            XPathNavigator result = runtime.EndRtfConstruction(out output);
            // Only the fragment's string value is written, so any structure dd produced is
            // flattened to its concatenated text. When no branch reached dd, this writes an empty
            // string.
            parentOutput.WriteString(result.Value);
        }
    }
}
