/*
 * Answers a search request with an XML SearchSuggestion document built from the q query-string
 * value, then ends the response. A single term is matched against both pet and Xbox names, or
 * lists a whole table when it equals that table's category word. With two or more terms, the first
 * picks the table and the second is the name filter. Filter text passes through EscapeFilterValue
 * before reaching DataTable.Select, and the row builders append Item elements to one shared
 * StringBuilder.
 */
using System;
using System.Data;
using System.Linq;
using System.Security;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using AdvanceVisualSearchDemo.DataModel;

namespace AdvanceVisualSearchDemo.VisualSearch
{
    public partial class VSearchSuggestion : System.Web.UI.Page
    {
        #region Private Variable
        private
        #endregion

            #region Protected Control

            #endregion

        #region Private String

        #endregion

        #region PrivateMethod
        string keywordstring;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The suggestion is built only on the first request; a postback writes nothing here.
            if (!IsPostBack)
            {
                if (Request.QueryString["q"] != null)
                {//获取之前填写的搜索关键词
                    ShowSearchResult(Request.QueryString["q"]);
                }
           
            }
        }

        public string KeyWords
        {
            get { return keywordstring; }
            set { keywordstring = value; }
        }

        /// <summary>
        /// 处理搜索结果，推荐相应类型。     
        /// </summary>
        /// <param name="keyword"></param>
        private void ShowSearchResult(string keyword)
        {
            // Split keeps empty entries and never returns an empty array: "" gives [""], and "a
            // b" gives ["a", "", "b"].
            string[] myResult = keyword.Split(" ".ToCharArray());
            StringBuilder sb = new StringBuilder();
            sb.Append("<SearchSuggestion>");
            // Escape replaces &, <, >, quotes and apostrophes with XML entities, so the raw query
            // can sit in both element text and the title attribute.
            string encodedKeyword = SecurityElement.Escape(keyword);
            sb.AppendFormat("<Query>{0}</Query>", encodedKeyword);
            sb.AppendFormat("<Section title=\"{0}\">",encodedKeyword);


            // True only for exactly one term. An empty query lands here and filters with LIKE
            // '%%', which matches every row.
            if (myResult.Length > 0 && myResult.Length < 2)
            {
                //只有一个关键字时可以直接进行数据匹配
                SearchResultDS ds = new SearchResultDS();
                SearchResultDS.PetsDataTable petdt = ds.GetAllPets();
                SearchResultDS.XboxsDataTable xboxdt = ds.GetAllXboxs();

                // An empty table adds nothing to the section, not even a no-data item.
                if (petdt.Rows.Count > 0)
                {
                    // Trim removes whitespace other than spaces, such as tabs. For example, "cat"
                    // gives PetName LIKE '%cat%'.
                    string writeFilter = "PetName LIKE '%" + EscapeFilterValue(myResult[0].Trim()) + "%'";
                    // The untrimmed term is compared to the category word; on a match, Select()
                    // with no filter returns every pet row.
                    if (myResult[0] == "宠物") {
                        InitPetStringBulider(sb, petdt.Select());
                    }
                    else {
                        InitPetStringBulider(sb, petdt.Select(writeFilter));
                    }
                }

                if (xboxdt.Rows.Count > 0)
                {
                    string writeFilter = "XboxName LIKE '%" + EscapeFilterValue(myResult[0].Trim()) + "%'";
                    if (myResult[0] == "游戏机")
                    {
                        InitXBoxStringBulider(sb, xboxdt.Select());
                    }
                    else {
                        InitXBoxStringBulider(sb, xboxdt.Select(writeFilter));
                    }
                }
            }
            else 
            {//当关键字不少于2个时，按第一个关键词分类，匹配第二个关键词
                if (myResult.Length >= 2)
                {
                    // Only the first two terms are used. A first term that is neither category
                    // word leaves the section with no items.
                    if (myResult[0] == "宠物")
                    {
                        SearchResultDS ds = new SearchResultDS();
                        SearchResultDS.PetsDataTable petdt = ds.GetAllPets();
                        string writeFilter = "PetName LIKE '%" + EscapeFilterValue(myResult[1].Trim()) + "%'";
                        InitPetStringBulider(sb, petdt.Select(writeFilter));
                    }
                    else if (myResult[0] == "游戏机")
                    {

                        SearchResultDS ds = new SearchResultDS();
                        SearchResultDS.XboxsDataTable xboxdt = ds.GetAllXboxs();
                        string writeFilter = "XboxName LIKE '%" + EscapeFilterValue(myResult[1].Trim()) + "%'";
                        InitXBoxStringBulider(sb, xboxdt.Select(writeFilter));

                    }
                }

            }


            // The closing tags are appended on every path, so even a query with no matches returns
            // a complete, empty Section.
            sb.Append("</Section>");
            sb.Append("</SearchSuggestion>");
            Response.Write(sb.ToString());
            // End stops further page processing, so no page markup follows the XML.
            Response.End();

        }

        /// <summary>
        /// 转义过滤表达式中的特殊字符
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeFilterValue(string value)
        {
            // Wildcard and bracket characters are wrapped in brackets so LIKE treats them
            // literally, and apostrophes are doubled to stay inside the quoted literal: "50%"
            // becomes "50[%]" and "O'Neil" becomes "O''Neil".
            StringBuilder escaped = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '*' || c == '%' || c == '[' || c == ']')
                {
                    escaped.Append('[').Append(c).Append(']');
                }
                else if (c == '\'')
                {
                    escaped.Append("''");
                }
                else
                {
                    escaped.Append(c);
                }
            }
            return escaped.ToString();
        }


        /// <summary>
        /// 无数据时输出内容
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        private StringBuilder NoResultStringBulider(StringBuilder sb, string title)
        {

            // Appends one Item with the given title and a fixed no-data description, then returns
            // the same builder.
            sb.Append("<Item>");
            sb.AppendFormat("<title>{0}</title>", title);
            sb.AppendFormat("<Description>{0}</Description>", "查询无数据。");
            sb.Append("</Item>");

            return sb;
        }

        private StringBuilder InitPetStringBulider(StringBuilder sb, DataRow[] petRows)
        {
            // Rows are written in the order given, one Item each; an empty array appends nothing.
            foreach (DataRow myRecord in petRows)
            {
                sb.Append("<Item>");
                sb.AppendFormat("<Text>宠物名称：{0} </Text>", myRecord["PetName"].ToString());
                sb.AppendFormat("<Description>描述：{0}；价格：{1}￥；产地：{2}</Description>", myRecord["Description"].ToString(), myRecord["UnitCost"].ToString(), myRecord["Location"].ToString()); 
                // The image path from the row is appended to a fixed host prefix.
                sb.AppendFormat("<Image source=\"http://localhost:54677/{0}\" alt=\"altTip\" width=\"75\" height=\"75\"/>", myRecord["PetImage"].ToString(), myRecord["PetName"].ToString());  
                //页面跳转进入详情页面
                sb.AppendFormat("<Url>http://localhost:54677/VisualSearch/ShowPet.aspx?petid={0}</Url>", myRecord["ID"].ToString());  
                sb.Append("</Item>");
            }
            return sb;
        }

        private StringBuilder InitXBoxStringBulider(StringBuilder sb, DataRow[] xboxRows)
        {
            // Same Item layout as the pet builder, but it reads Xbox columns and links through
            // gametoolid to ShowGameTool.aspx.
            foreach (DataRow myRecord in xboxRows)
            {
                sb.Append("<Item>");
                sb.AppendFormat("<Text>XBox名称：{0} </Text>", myRecord["XboxName"].ToString());
                sb.AppendFormat("<Description>描述：{0}；价格：{1}￥；制造商：{2}</Description>", myRecord["XboxName"].ToString(), myRecord["UnitCost"].ToString(), myRecord["Manufacturer"].ToString());
                sb.AppendFormat("<Image source=\"http://localhost:54677/{0}\" alt=\"altTip\" width=\"75\" height=\"75\"/>", myRecord["XboxImage"].ToString(), myRecord["XboxName"].ToString());
                //页面跳转进入详情页面
                sb.AppendFormat("<Url>http://localhost:54677/VisualSearch/ShowGameTool.aspx?gametoolid={0}</Url>", myRecord["ID"].ToString());  
                sb.Append("</Item>");
            }
            return sb;
        }
        #endregion
    }
}
