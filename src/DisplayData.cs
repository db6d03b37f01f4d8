/*
 * Holds static settings shared across the module: the language object and module ID used to
 * translate messages, print and numbering settings with box quantities, and two sets of parallel
 * column tables for fault-code grids. The lookup methods map between display headers and database
 * field names by index, so each set's arrays must stay in the same order.
 */
using System;
using SELRANEX;
using System.Data;
using System.Windows.Forms;

namespace mPKOKPtoNewWOSN
{
    public class DisplayData
    {
        public static SELRANEXLanguage Language;
        public static string FunctionID;
        public static DataRow Row;
        /// <summary>
        /// Passed with each translation call; -1 until assigned.
        /// </summary>
        public static int ModuleID = -1;
        public static string SSNPrintWay = "";
        public static string InnerBoxPrintWay = "";
        public static string CartonPrintWay = "";
        public static string PalletPrintWay = "";
        public static string SSNNumberWay = "";
        public static string InnerBoxNumberWay = "";
        public static string CartonNumberWay = "";
        public static string PalletNumberWay = "";
        public static int InnerQty = 0;
        public static int CartonQty = 0;
        public static int PalletQty = 0;

        /// <summary>
        /// Index i of the header, field and width arrays describes one column.
        /// </summary>
        public static string[] ColumnHeader = new string[] {"Fault Code","Type","Description","Description(2)","Level",	"Action"};
        public static string[] ColumnField = new string[] {"FAULT_CODE",	"FAULT_TYPE",	"FAULT_DESC1",	"FAULT_DESC2",	"FAULT_LEVEL",	"FAULT_ACTION" };
        public static int[] ColumnWidth = new int[] { 100, 100, 150, 150, 100, 100 };

        public static string[] ColumnHeader2 = new string[] { "Fault Code", "Type", "Description", "Description(2)", "Level", "Action" ,"Modify User","Modify Time"};
        public static string[] ColumnField2 = new string[] { "FAULT_CODE", "FAULT_TYPE", "FAULT_DESC1", "FAULT_DESC2", "FAULT_LEVEL", "FAULT_ACTION" , "MODIFY_USER", "MODIFY_DATETIME" };
        public static int[] ColumnWidth2 = new int[] { 100, 100, 150, 150, 100, 100 ,120,120 };

        /// <summary>
        /// Returns the field at the index of the first matching header; an unknown header falls
        /// back to the first field.
        /// </summary>
        public static string GetFieldName(string Header, string[] ColumnHeader,string[] ColumnField)
        {
            for (int i = 0; i < ColumnHeader.Length; i++)
            {
                if (ColumnHeader[i] == Header)
                {
                    return ColumnField[i];
                }
            }
            return ColumnField[0];
        }

        /// <summary>
        /// Matches the column's upper-cased header text against the field names; on a match it sets
        /// the display header and width and returns true, otherwise returns false and leaves the
        /// column unchanged.
        /// </summary>
        public static bool GetHeaderName(DataGridViewColumn Column, string[] ColumnHeader, string[] ColumnField, int[] ColumnWidth)
        {
            for (int i = 0; i < ColumnField.Length; i++)
            {
                if (ColumnField[i] == Column.HeaderText.ToUpper())
                {
                    Column.HeaderText = ColumnHeader[i];
                    Column.Width = ColumnWidth[i];
                    return true;
                }
            }
            return false;
        }
    }
}
