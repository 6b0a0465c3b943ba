/*
 * Writes a DataSet to a file as XML shaped by an XSLT stylesheet embedded in the assembly. Export
 * first has CreateNormalDataSet copy each table through CreateNormalTable, which turns every cell
 * into a string with ToNormalValue. It then serializes that copy with GetXml and transforms it
 * into indented UTF-8 output.
 */
using System;
using System.Data;
using System.Xml;
using System.Xml.Xsl;
using System.Reflection;
using System.IO;
    
namespace Velrotor.Excel
{
    public class ExcelXml
    {
        public void Export(DataSet ds, string fileName)
        {
            XslCompiledTransform xslt = new XslCompiledTransform();
            // Loads the embedded stylesheet
            using (Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(
                "Velrotor.Excel.ExcelXML.xsl"
                ))
            using (XmlReader xslReader = XmlReader.Create(s))
                xslt.Load(xslReader);

            // Working on a string-only copy leaves the source DataSet untouched. Because nulls
            // become empty strings, GetXml, which skips null columns, still emits an element for
            // every column of every row.
            DataSet newDs = CreateNormalDataSet(ds);

            XmlTextReader rdr = new XmlTextReader(new StringReader(newDs.GetXml()));

            // Transform
            // output settings
            XmlWriterSettings outputs = new XmlWriterSettings();
            outputs.Encoding = System.Text.Encoding.UTF8; // default
            outputs.OmitXmlDeclaration = false;
            outputs.Indent = true;
            // Writer
            using (rdr)
            using (XmlWriter writer = XmlWriter.Create(fileName, outputs))
                xslt.Transform(rdr, writer);
        }
    
        private DataSet CreateNormalDataSet(DataSet dataSet)
        {
            DataSet newDs = new DataSet();

            foreach (DataTable table in dataSet.Tables)
            {
                newDs.Tables.Add(CreateNormalTable(table));
            }

            return newDs;
        }

        private DataTable CreateNormalTable(DataTable table)
        {
            DataTable newTable = new DataTable();

            foreach (DataColumn column in table.Columns)
            {
                // A column built from only a name is a string column, so it can hold the converted
                // values.
                DataColumn newCol = new DataColumn(column.ColumnName);
                newCol.Caption = column.Caption;
                    
                newTable.Columns.Add(newCol);
            }
            
            foreach (DataRow row in table.Rows)
            {
                DataRow newRow = newTable.NewRow();

                // Cells are copied by position, which depends on the new table keeping the source
                // column order.
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    newRow[i] = ToNormalValue(row[i]);
                }

                newTable.Rows.Add(newRow);    
            }

            return newTable;
        }

        private object ToNormalValue(object value)
        {
            if (value == DBNull.Value || value == null)
            {
                return string.Empty;
            }

            if (value.GetType() == typeof(Boolean))
            {
                // For example, true becomes "1" and false becomes "0".
                return ((bool)value) ? "1" : "0";
            }

            // Numbers and dates are formatted with the current culture.
            return value.ToString();
        }

    }
}
