/*
 * Groups a title string, a StaticLine and a BaselineReportConfig into one object with public,
 * unvalidated fields.
 */
using PostProcess;

using WordApp = Microsoft.Office.Interop.Word.Application;

using Word = Microsoft.Office.Interop.Word;



namespace MELROTOR
{
    public class BSLReportArgs
    {

        public string Title;

        public StaticLine line;

        public BaselineReportConfig cfg;
    }

}
