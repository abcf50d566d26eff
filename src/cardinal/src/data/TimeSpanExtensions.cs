/*
 * Formats a TimeSpan with a small pattern language. Text between single quotes is copied
 * literally. Lower-case d, h, m and s print the Days, Hours, Minutes and Seconds components, while
 * upper-case D, H, M and S print the truncated totals. A doubled letter is padded to two digits
 * and a single letter is printed unpadded. Any other character is copied through unchanged.
 */
using System;
using System.Text;

namespace cardinal.src.data 
{
    public static class TimeSpanExtensions 
    {
        public static String ToString(this TimeSpan span, String format)
        {
            var isEscaped = false;
            var sb = new StringBuilder();
            for (var i = 0; i < format.Length; i++)
            {
                if (format[i] == '\'')
                {
                    // The quote itself is never written, so two adjacent quotes toggle twice and
                    // output nothing.
                    isEscaped = !isEscaped;
                }
                else if (isEscaped)
                {
                    sb.Append(format[i]);
                }
                else
                {
                    var shouldEscapeChar = false;
                    // Two equal characters are consumed as one token. For 1 h 5 m, "hh:mm" gives
                    // "01:05" and "h:m" gives "1:5"; "hhh" becomes the pair "hh" plus a single
                    // "h", giving "011".
                    if (i < format.Length - 1 && format[i] == format[i + 1])
                    {
                        ++i;
                        switch (format[i])
                        {
                            case 'd':
                                sb.AppendFormat("{0:D2}", span.Days);
                                break;
                            case 'D':
                                // Totals are not reduced by the larger units and the cast
                                // truncates, so 26.9 hours gives HH = 26 but hh = 02, and 1.9 days
                                // gives DD = 01.
                                sb.AppendFormat("{0:D2}", (Int32)span.TotalDays);
                                break;
                            case 'h':
                                sb.AppendFormat("{0:D2}", span.Hours);
                                break;
                            case 'H':
                                sb.AppendFormat("{0:D2}", (Int32)span.TotalHours);
                                break;
                            case 'm':
                                sb.AppendFormat("{0:D2}", span.Minutes);
                                break;
                            case 'M':
                                sb.AppendFormat("{0:D2}", (Int32)span.TotalMinutes);
                                break;
                            case 's':
                                sb.AppendFormat("{0:D2}", span.Seconds);
                                break;
                            case 'S':
                                sb.AppendFormat("{0:D2}", (Int32)span.TotalSeconds);
                                break;
                            default:
                                shouldEscapeChar = true;
                                // Not a field letter, so step back: the single-character path
                                // below copies only the first of the pair, and the second is read
                                // again on the next iteration.
                                --i;
                                break;
                        }
                    }
                    else
                    {
                        shouldEscapeChar = true;
                    }
                    if (shouldEscapeChar)
                    {
                        switch (format[i])
                        {
                            case 'd':
                                sb.Append(span.Days);
                                break;
                            case 'D':
                                sb.Append((Int32)span.TotalDays);
                                break;
                            case 'h':
                                sb.Append(span.Hours);
                                break;
                            case 'H':
                                sb.Append((Int32)span.TotalHours);
                                break;
                            case 'm':
                                sb.Append(span.Minutes);
                                break;
                            case 'M':
                                sb.Append((Int32)span.TotalMinutes);
                                break;
                            case 's':
                                sb.Append(span.Seconds);
                                break;
                            case 'S':
                                sb.Append((Int32)span.TotalSeconds);
                                break;
                            default:
                                sb.Append(format[i]);
                                break;
                        }
                    }
                }
            }
            return sb.ToString();
        }
    }
}
