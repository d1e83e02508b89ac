/*
 * A SiteMapProvider whose lookups, root node and SiteMapList all return null, so it supplies no
 * nodes.
 */
using System.Web;
using System.Data;
using Common;

namespace SecurityProvider
{
	public class SqlSiteMapProvider : SiteMapProvider
    
	{

		public DataSet SiteMapList()
		{
			return null;
		}

		protected override SiteMapNode GetRootNodeCore()
		{
			return null;
		}

		public override SiteMapNode FindSiteMapNode(string sUrl)
		{
			return null;
		}

		public override SiteMapNodeCollection GetChildNodes(SiteMapNode oParentNode)
		{
			return null;
		}

		public override SiteMapNode GetParentNode(SiteMapNode oChildNode)
		{
			return null;
		}

	}
}
