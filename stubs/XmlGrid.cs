// Stand-in for the XML viewer control (XmlViewer.XmlGrid): an editable grid of the values of
// one XML file, one row for each element that holds text, written back by BtnSave_Click.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace XmlViewer
{
    public class XmlGrid : UserControl
    {
        private readonly string m_path;
        private readonly XDocument m_document;
        private readonly List<XElement> m_elements;
        private readonly DataGridView m_grid = new DataGridView();

        public XmlGrid(string xmlPath)
        {
            m_path = xmlPath;
            using (System.IO.StreamReader reader = new System.IO.StreamReader(xmlPath))
                m_document = XDocument.Load(reader);
            m_elements = m_document.Descendants().Where(e => !e.HasElements).ToList();

            m_grid.Dock = DockStyle.Fill;
            m_grid.AllowUserToAddRows = false;
            m_grid.AllowUserToDeleteRows = false;
            m_grid.RowHeadersVisible = false;
            m_grid.Columns.Add("Setting", "Setting");
            m_grid.Columns.Add("Value", "Value");
            m_grid.Columns[0].ReadOnly = true;
            m_grid.Columns[0].Width = 260;
            m_grid.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            foreach (XElement element in m_elements)
            {
                string name = string.Join(".", element.AncestorsAndSelf().Reverse().Skip(1).Select(e => e.Name.LocalName));
                m_grid.Rows.Add(name, element.Value);
            }
            Controls.Add(m_grid);
        }

        /// <summary>
        /// Writes the grid's values back into their elements and saves the file.
        /// </summary>
        public void BtnSave_Click()
        {
            m_grid.EndEdit();
            for (int row = 0; row < m_elements.Count; row++)
                m_elements[row].Value = System.Convert.ToString(m_grid.Rows[row].Cells[1].Value);
            m_document.Save(m_path);
        }
    }
}
