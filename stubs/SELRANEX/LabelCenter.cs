// Stand-in for the SELRANEX label printing (a printer device): it opens no sample file and
// writes each label's type and fields to standard output instead of printing them.
using System;

namespace SELRANEX.PrintLabel
{
    public class LabelCenter
    {
        private string labelType;

        public string OpenSampleFile(string printWay, string labelType, string data)
        {
            this.labelType = labelType;
            return "OK";
        }

        public void PrintData(string[] fields)
        {
            Console.WriteLine("Label " + labelType);
            foreach (string field in fields)
                Console.WriteLine(field);
        }
    }
}
