/*
 * Holds pet and console rows read from App_Data/SearchResultDS.xml. The constructor builds two
 * typed tables with fixed column schemas, registers them, and then reads the XML once, which fills
 * both tables. The getters return those same table instances, so every caller shares the loaded
 * rows.
 */
using System.Data;
using System.Web;

namespace AdvanceVisualSearchDemo.DataModel
{
    /// <summary>
    /// 宠物和游戏机数据集，数据来自 App_Data/SearchResultDS.xml
    /// </summary>
    public class SearchResultDS : DataSet
    {
        private PetsDataTable tablePets = new PetsDataTable();
        private XboxsDataTable tableXboxs = new XboxsDataTable();

        /// <summary>
        /// Must be constructed during a web request, because the file path is resolved through the
        /// current HTTP context.
        /// </summary>
        public SearchResultDS()
        {
            DataSetName = "SearchResultDS";
            // Tables must be added before ReadXml so the XML rows load into these schemas, matched
            // by the table names Pets and Xboxs.
            Tables.Add(tablePets);
            Tables.Add(tableXboxs);
            //两个表一次读入，避免重复读取数据
            ReadXml(HttpContext.Current.Server.MapPath("~/App_Data/SearchResultDS.xml"));
        }

        public PetsDataTable GetAllPets()
        {
            return tablePets;
        }

        public XboxsDataTable GetAllXboxs()
        {
            return tableXboxs;
        }

        public class PetsDataTable : DataTable
        {
            public PetsDataTable() : base("Pets")
            {
                Columns.Add("ID", typeof(int));
                Columns.Add("PetName", typeof(string));
                Columns.Add("Description", typeof(string));
                Columns.Add("UnitCost", typeof(decimal));
                Columns.Add("Location", typeof(string));
                Columns.Add("PetImage", typeof(string));
            }
        }

        public class XboxsDataTable : DataTable
        {
            public XboxsDataTable() : base("Xboxs")
            {
                Columns.Add("ID", typeof(int));
                Columns.Add("XboxName", typeof(string));
                Columns.Add("UnitCost", typeof(decimal));
                Columns.Add("Manufacturer", typeof(string));
                Columns.Add("XboxImage", typeof(string));
            }
        }
    }
}
