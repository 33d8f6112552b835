namespace com.daltedor.contentlibrary
{
	/// <summary>
	/// Represents a link to a specified ContentNode. 
	/// Contains the Url of the node, its actual Title and an ID that can represent it.
	/// ID's like pageId from weblogs can represent a node.
	/// </summary>
	public class ContentLink
	{
       private readonly string _url;
       private readonly string _title;
       private readonly string _id;
       private readonly string _group;

		public ContentLink(string url, string title, string id, string group) 
		{
         _url = url;
         _group = group;
         _id = id;
         _title = title;
		}

		public string getUrl() 
		{
			return _url;
		}
		
		public string getTitle() 
		{
			return _title;
		}

		public string getId() 
		{
			return _id;
		}

		public string getGroup()
		{
			return _group;
		}

       /// <summary>
       /// Two links are equal only when all four strings match exactly, with null equal to null.
       /// </summary>
       public override bool Equals(object obj)
       {
           ContentLink p = obj as ContentLink;
           return p != null && p._id == _id && p._group == _group && p._url == _url && p._title == _title;
       }

       /// <summary>
       /// Hashes the url alone, which stays consistent with Equals because equal links share a url.
       /// Throws when the url is null.
       /// </summary>
       public override int GetHashCode()
       {
           return getUrl().GetHashCode();
       }
	}
}
