/*
 * Keeps the sidebar's UI settings in memory (always-on-top, property name and value widths, sort
 * key and direction, grouping) and persists two kinds of values as strings through Activator's
 * store properties. These are a per-location recent-view flag and per-view column widths. Column
 * widths are cached for one view at a time. getViewsColumnPersistenceData reloads them from the
 * store when a different view id is requested, and ViewsColumnPersistenceData.setWidth writes the
 * whole serialized list back after each change.
 */
using System;
using System.Collections.Generic;
using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using ikvm.lang;
using ikvm.@internal;
using IKVM.Attributes;
using java.util.logging;

namespace com.daltedor.sharepoint.sidebar.extensions
{
   public class UIConfiguration : java.lang.Object
   {
      /// <summary>
      /// Shared with the nested persistence class, which logs column entries whose width fails to
      /// parse.
      /// </summary>
      public static Logger Log = Logger.getLogger(ClassLiteral<UIConfiguration>.Value.getName());
      private bool _openTiledWithNotes = false;
      private bool _alwaysOnTop = false;
      private int _propertyNameWidth;
      private int _propertyValueWidth;
      private string _orderByKey;
      private bool _orderIsAscending;
      private GroupByInfo _groupBy;
      /// <summary>
      /// Cache for a single view only; it is replaced whenever a different view id is requested.
      /// </summary>
      private UIConfiguration.ViewsColumnPersistenceData _persistenceData;

      [LineNumberTable(new byte[]
		{
			159, 98, 161, 67, 127, 4
		})]
      public virtual void setUseRecentView(string locId, bool value)
      {
         // The flag is stored as the text form of the bool under a key suffixed with the location
         // id, and getUseRecentView reads it back from the same key.
         Activator.saveStoreProperty("SideBar.RecentView." + locId, java.lang.String.valueOf(value));
      }

      [LineNumberTable(new byte[] 
		{
			159, 137, 98, 201, 104, 232, 59
		})]
      public UIConfiguration()
      {
         _openTiledWithNotes = false;
         _alwaysOnTop = false;
      }

      [LineNumberTable(new byte[] 
		{
			159, 132, 97, 67, 104
		})]
      public virtual void setAlwaysOnTop(bool onTop)
      {
         _alwaysOnTop = onTop;
      }

      [LineNumberTable(new byte[] 
		{
			159, 128, 66, 104
		})]
      public virtual void setPropertyNameWidth(int width)
      {
         _propertyNameWidth = width;
      }

      [LineNumberTable(new byte[] 
		{
			159, 127, 98, 104
		})]
      public virtual void setPropertyValueWidth(int width)
      {
         _propertyValueWidth = width;
      }

      [LineNumberTable(new byte[] 
		{
			159, 125, 162, 104
		})]
      public virtual void setOrderByKey(string orderBy)
      {
         _orderByKey = orderBy;
      }

      [LineNumberTable(new byte[] 
		{
			159, 122, 97, 67, 104
		})]
      public virtual void setOrderIsAscending(bool value)
      {
         _orderIsAscending = value;
      }

      [LineNumberTable(36)]
      public virtual bool getAlwaysOnTop()
      {
         return _alwaysOnTop;
      }

      [LineNumberTable(46)]
      public virtual int getPropertyNameWidth()
      {
         return _propertyNameWidth;
      }

      [LineNumberTable(51)]
      public virtual int getPropertyValueWidth()
      {
         return _propertyValueWidth;
      }

      [LineNumberTable(66)]
      public virtual string getOrderByKey()
      {
         return _orderByKey;
      }

      [LineNumberTable(76)]
      public virtual bool getOrderIsAscending()
      {
         return _orderIsAscending;
      }

      [LineNumberTable(new byte[] 
		{
			159, 120, 162, 104
		})]
      internal virtual void setGroupBy(GroupByInfo groupBy)
      {
         _groupBy = groupBy;
      }

      [LineNumberTable(86)]
      public virtual GroupByInfo getGroupBy()
      {
         return _groupBy;
      }

      [LineNumberTable(174)]
      public virtual bool getUseRecentView(string locId)
      {
         // The stored per-location flag only counts when the global LoadItemsByDateModified
         // setting is on; when that setting is off, false is returned whatever the store holds.
         if (ViewConfiguration.LoadItemsByDateModified.isTrue() && JTextUtil.isTrue(Activator.getStoreProperty("SideBar.RecentView." + locId), true))
         {
            return true;
         }
         return false;
      }

      [LineNumberTable(new byte[] 
		{
			159, 94, 130, 100, 131, 124, 136, 104, 110
		})]
      public virtual UIConfiguration.ViewsColumnPersistenceData getViewsColumnPersistenceData(string viewId)
      {
         // A null id returns null and leaves the cache untouched.
         if (viewId == null)
            return null;
         // A cache hit needs the same view id, so alternating between two views rereads and
         // reparses the store on every switch.
         if ((_persistenceData != null) && _persistenceData.getViewId().Equals(viewId))
            return _persistenceData;
         string rawData = getViewRawData(viewId);
         // The stored text may be absent or empty, in which case the new object starts with no
         // columns.
         _persistenceData = new UIConfiguration.ViewsColumnPersistenceData(viewId, rawData);
         return _persistenceData;
      }

      [LineNumberTable(184)]
      private static string getViewRawData(string viewId)
      {
         return Activator.getStoreProperty("SideBar.ViewsColumns." + viewId);
      }

      [LineNumberTable(new byte[]
		{
			159, 95, 98, 126
		})]
      private static void setViewRawData(string viewId, string rawData)
      {
         Activator.saveStoreProperty("SideBar.ViewsColumns." + viewId, rawData);
      }

      /// <summary>
      /// Holds the widths of named columns for one view, parsed from and serialized back to text of
      /// the form "name=width;".
      /// </summary>
      public class ViewsColumnPersistenceData : java.lang.Object
      {
         private readonly List<ViewColumnData> _data;
         private readonly string _viewId;

         [LineNumberTable(new byte[]
			{
				159, 118, 162, 137, 108, 104, 108, 109, 116, 143,
				159, 160, 68, 99, 255, 8, 58, 239, 74
			})]
         public ViewsColumnPersistenceData(string viewId, string persistedData)
         {
            _data = new List<ViewColumnData>();
            _viewId = viewId;
            if (JTextUtil.notEmpty(persistedData))
            {
               // Entries are separated by ';' and empty segments are dropped, so
               // "Title=120;;Modified=80" yields two entries.
               foreach (string entry in persistedData.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
               {
                  string[] pair = entry.Split('=');
                  try
                  {
                     // Dots and commas are stripped from the width before parsing, so "1.200"
                     // becomes 1200. An entry whose width still isn't numeric is logged and
                     // skipped, and the remaining entries are kept.
                     _data.Add(new ViewColumnData(pair[0], java.lang.Integer.parseInt(pair[1].Replace(".", "").Replace(",", ""))));
                  }
                  catch (java.lang.NumberFormatException ex)
                  {
                     UIConfiguration.Log.log(Level.SEVERE, JTextUtil.format("Failed to parse column width: '{0}'", new object[] { entry }), ex);
                  }
               }
            }
         }

         [LineNumberTable(new byte[]
			{
				159, 105, 66, 103, 123, 41, 137
			})]
         public override string toString()
         {
            // Concatenating the entries rebuilds the format the constructor parses, for example
            // "Title=120;Modified=80;".
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            foreach (ViewColumnData column in _data)
            {
               result.Append(column.toString());
            }
            return result.ToString();
         }

         [LineNumberTable(119)]
         public virtual string getViewId()
         {
            return _viewId;
         }

         [LineNumberTable(new byte[]
			{
				159, 111, 66, 123, 111, 8, 169
			})]
         public virtual int getWidth(string name)
         {
            // Names are compared as strings and the first match wins. An unknown column returns 0,
            // which callers can't tell apart from a stored width of 0.
            foreach (ViewColumnData column in _data)
            {
               if (column.name == name)
               {
                  return column.width;
               }
            }
            return 0;
         }

         [LineNumberTable(new byte[]
			{
				159, 109, 66, 99, 123, 111, 104, 227, 61, 233,
				71, 100, 148, 116
			})]
         public virtual void setWidth(string name, int width)
         {
            // Every entry with the name is updated, since the persisted text can contain
            // duplicates. A new entry is appended only when none matched.
            bool found = false;
            foreach (ViewColumnData column in _data)
            {
               if (column.name == name)
               {
                  column.width = width;
                  found = true;
               }
            }
            if (!found)
            {
               _data.Add(new ViewColumnData(name, width));
            }
            // The full list is written back to the store after every single width change.
            setViewRawData(_viewId, toString());
         }

         /// <summary>
         /// One name and width pair. The name is fixed once created, while the width can be changed
         /// in place by setWidth.
         /// </summary>
         internal class ViewColumnData : java.lang.Object
         {
            public readonly string name;
            public int width;

            [LineNumberTable(new byte[]
				{
					159, 103, 162, 137, 104, 104
				})]
            public ViewColumnData(string name, int width)
            {
               this.name = name;
               this.width = width;
            }

            [LineNumberTable(167)]
            public override string toString()
            {
               // The trailing ';' acts as the separator when entries are concatenated by the outer
               // toString.
               return JTextUtil.format("{0}={1};", new object[] { name, java.lang.Integer.toString(width) });
            }
         }
      }
   }
}
