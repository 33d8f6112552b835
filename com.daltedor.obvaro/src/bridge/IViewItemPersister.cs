/*
 * Declares loading and saving a custom term set for each site URL and external key; a read returns
 * a bool.
 */
using System;

using com.daltedor.obvaro.data;

namespace com.daltedor.obvaro.bridge
{
    public interface IViewItemPersister
    {

        bool readTerms(ICustomTermSetData termSet, String siteUrl, String externalKey);

        void saveTerms(ICustomTermSetData termSet, String siteUrl, String externalKey);
    }
}
