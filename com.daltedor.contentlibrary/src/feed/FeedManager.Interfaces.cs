using System;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.obvaro.bridge;
using com.daltedor.obvaro.data;

namespace com.daltedor.contentlibrary.feed
{
    /// <summary>
    /// this interface retreives an item from the feed
    /// </summary>
    /// <remarks></remarks>
    public interface IFeedItem
    {
        /// <summary>
        /// the method retreives a value from an item on its specified index and property name
        /// </summary>
        /// <param name="index">the index of the item we want to get the value ifrom</param>
        /// <param name="propertyName">the value to retreive</param>
        /// <returns>a string value of the property</returns>
        /// <remarks></remarks>
        String getListValue(int index, String propertyName);

        /// <summary>
        /// the method retreives the value of a property
        /// </summary>
        /// <param name="propertyName">the property we want to get the value from</param>
        /// <returns>an object value of the proeprty value</returns>
        /// <remarks></remarks>
        Object getPropertyValue(String propertyName);

        /// <summary>
        /// reterives a string value of a property
        /// </summary>
        /// <param name="propertyName">the property that we will get the value from</param>
        /// <returns>a string value of the property value</returns>
        /// <remarks></remarks>
        String getPropertyStringValue(String propertyName);

        /// <summary>
        /// the method sets a property with specific value
        /// </summary>
        /// <param name="propertyName">the property we want to add value to</param>
        /// <param name="value">the value of that property</param>
        /// <remarks></remarks>
        void setPropertyValue(String propertyName, Object value);

        /// <summary>
        /// the method retreives a specified item xml as string
        /// </summary>
        /// <returns>a string of the xml of the item</returns>
        /// <remarks></remarks>
        String getXml();

        /// <summary>
        /// the method checks if the item has a list property
        /// </summary>
        /// <returns>true if the item has a list property false if doesnt</returns>
        /// <remarks></remarks>
        bool hasList();

    }

    /// <summary>
    /// this interface retreve an array of IfeedItem
    /// </summary>
    /// <remarks></remarks>
    public interface IFeedManager
    {
        /// <summary>
        /// the method retreives an array of feed items
        /// </summary>
        /// <param name="feedUrl">the url of the feed to get it from</param>
        /// <returns>an array of feed items</returns>
        /// <remarks></remarks>
        IFeedItem[] readXmlFeed(string feedUrl);

        /// <summary>
        /// the method sets the entries xpath
        /// </summary>
        /// <param name="entriesXPath">entries xpath</param>
        /// <remarks></remarks>
        void setEntriesXPath(string entriesXPath);
        /// <summary>
        /// this method adds all the namespaces to the xml manager 
        /// </summary>
        /// <param name="prefix">the prefix of the namespace to add</param>
        /// <param name="namespaceURI">the url of the namespace to add</param>
        /// <remarks></remarks>
        void addNamespace(String nsPrefix, String nsUri);
    }

    /// <summary>
    /// the interface is implemented by the Ifeedmanager for proivding the instance of the ifeedmanager
    /// </summary>
    /// <remarks></remarks>
    public interface IFeedManagerProvider
    {
        /// <summary>
        /// the method gets the feedmanager just as said above
        /// </summary>
        /// <returns>Ifeedmanager</returns>
        /// <remarks></remarks>
        IFeedManager getFeedManager();
    }
}
