/*
 * Parses command-line arguments into a case-insensitive StringDictionary of option names and
 * values, then serves them through one accessor per option and builds the usage text. The
 * constructor walks the array once, splitting each argument on a leading dash, double dash or
 * slash and on '='. A name followed by a separate value argument is paired with that value, and a
 * name with no value becomes the flag value "true". When the get-parameters flag is present, the
 * constructor also forces the format to json, so ReportFormat and GetParams reflect that from
 * construction on.
 */
using System;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace vGateReportViewer
{
    public class LicenseParcer
    {
    }

    public class Arguments
    {
        /// <summary>
        /// Option names are matched without their dash or slash prefix; each has a description that
        /// HelpStr prints beside it.
        /// </summary>
        public static string HELP_ARG = "h";
        public static string HELP_ARG_DESCR = "prints help";

        public static string REPORT_ARG = "r";
        public static string REPORT_ARG_DESCR = "report name";

        public static string INSTANCE_ARG = "i";
        public static string INSTANCE_ARG_DESCR = "instance id";

        public static string FORMAT_ARG = "f";
        public static string FORMAT_ARG_DESCR = "report format (PDF by default)";

        public static string OUT_FILE_ARG = "o";
        public static string OUT_FILE_ARG_DESCR = "out file name (same as report name by default)";

        public static string GET_PARAMS_ARG = "g"; 
        public static string GET_PARAMS_ARG_DESCR = "puts report parameters into output file in json format (does not generate report)";

        public static string SET_PARAMS_ARG = "p";
        public static string SET_PARAMS_ARG_DESCR = "parameters file name. generates report using specified report parameters";

        public static string TAB = "\t";
        public static string ENDL = "\n\r";

        /// <summary>
        /// Keys are option names; values are the argument text, or "true" for flags; reading a
        /// missing key gives null.
        /// </summary>
        private StringDictionary Parameters;
        private bool m_GetParams;

        public Arguments(string[] Args)
        {
            m_GetParams = false;
            Parameters = new StringDictionary();

            // Split with a limit of 3 gives one part for a bare value ("report1"), two for a name
            // ("-r" gives "", "r") and three for name=value ("-r=report1" gives "", "r",
            // "report1"); the switch below dispatches on that count.
            Regex Spliter = new Regex(@"^-{1,2}|^/|=",RegexOptions.IgnoreCase | RegexOptions.Compiled);
            // Strips one optional single quote from each end, so 'my report' becomes my report.
            Regex Remover = new Regex(@"^[']?(.*?)[']?$",RegexOptions.IgnoreCase | RegexOptions.Compiled);

            string Parameter = null;
            string[] Parts;

            for (int Index = 0; Index < Args.Length; Index++)
            {
              Parts = Spliter.Split(Args[Index],3);

              switch (Parts.Length)
              {
                  // Value (not parameter)
                  // If a parameter is pending, store the value for it
                  case 1:
                     // A value with no pending name is dropped, and if the pending name already
                     // has a value the earlier one is kept and this one is discarded.
                     if (Parameter != null)
                     {
                       if (!Parameters.ContainsKey(Parameter))
                       {
                           Parts[0] = Remover.Replace(Parts[0], "$1");
                           Parameters.Add(Parameter, Parts[0]);
                       }
                       Parameter = null;
                     }
                   break;
                  // Found a parameter
                  // If Parameter not null, then it was a flag - store it
                  // Begin new parameter
                  case 2:
                     if (Parameter != null)
                     {
                       if (!Parameters.ContainsKey(Parameter))
                         Parameters.Add(Parameter, "true");
                     }
                     Parameter = Parts[1];
                   break;
                    // Found a parameter with a value
                    // the last Found Parameter was a flag, store it
                    case 3:
                     if (Parameter != null)
                     {
                       if (!Parameters.ContainsKey(Parameter))
                         Parameters.Add(Parameter, "true");
                     }

                     Parameter = Parts[1];

                    // As in every branch, the first occurrence of an option wins: a second -r=x
                    // leaves the first value in place.
                    if (!Parameters.ContainsKey(Parameter))
                    {
                      // Remove possible enclosing characters (')
                      Parts[2] = Remover.Replace(Parts[2], "$1");
                      Parameters.Add(Parameter, Parts[2]);
                    }

                    Parameter = null;
                   break;
              }
            }
            // In case a flag was the last command-line argument
            if (Parameter != null)
            {
              if (!Parameters.ContainsKey(Parameter)) 
                Parameters.Add(Parameter, "true");
            }
            // The indexer returns null when -g was not given; any value, including the flag's
            // "true", turns on parameter export, and json then overrides any -f value.
            if (!String.IsNullOrEmpty(Parameters[GET_PARAMS_ARG]))
            {
              m_GetParams = true;
              Parameters[FORMAT_ARG] = "json"; 
            }
        }

        public string Help()
        {
            // Returns "true" when -h was given as a flag, its text if it was given a value, and
            // null otherwise.
            return Parameters[HELP_ARG];
        }

        public string HelpStr()
        {
            string Text;

            Text  = "Usage:" + ENDL;
            Text += "  -" + HELP_ARG          + TAB + HELP_ARG_DESCR + ENDL;
            Text += "  -" + REPORT_ARG        + TAB + REPORT_ARG_DESCR + ENDL;
            Text += "  -" + INSTANCE_ARG      + TAB + INSTANCE_ARG_DESCR + ENDL;
            Text += "  -" + FORMAT_ARG        + TAB + FORMAT_ARG_DESCR + ENDL;
            Text += "  -" + OUT_FILE_ARG      + TAB + OUT_FILE_ARG_DESCR + ENDL;
            Text += "  -" + GET_PARAMS_ARG    + TAB + GET_PARAMS_ARG_DESCR + ENDL;
            Text += "  -" + SET_PARAMS_ARG    + TAB + SET_PARAMS_ARG_DESCR + ENDL + ENDL;

            Text += "To generate report with default parameters - run vGateReportViewer.exe -r <report_name> -o <out_file>" + ENDL;
            Text += "To get report parameters - run vGateReportViewer.exe -g -r <report_name> -o <parameters_file>" + ENDL;
            Text += "To generate report with specific parameters - run vGateReportViewer.exe -r <report_name> -o <out_file> -p <parameters_file>" + ENDL;

            return Text;
        }

        public string InstanceID()
        {
            return Parameters[INSTANCE_ARG];
        }

        public string ReportName()
        {
            return Parameters[REPORT_ARG];
        }

        public string ReportFormat()
        {
            string val;

            // Both a missing option and an empty value such as -f= fall back to PDF.
            if (String.IsNullOrEmpty(Parameters[FORMAT_ARG]))
            {
                val = "PDF";
            }
            else
            {
                val = Parameters[FORMAT_ARG];
            }

            return val;
        }

        public string OutFile()
        {
            return Parameters[OUT_FILE_ARG];
        }

        /// <summary>
        /// The return is marshalled as a one-byte boolean for callers through interop.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetParams()
        {
            return m_GetParams;
        }

        public string ParamsFile()
        {
            return Parameters[SET_PARAMS_ARG];
        }

    }
}
