/*
 * Extends MetaDataValue with a flag that is fixed at construction and read through
 * addValueIfNotExist(). Both constructors pass the value, and optionally the destination field
 * names, to the base class.
 */
namespace Obvaro.SDK
{
  /// <summary>
  /// This class add addValueIfNotExist boolean to the MetaDataValue
  /// </summary>
  public class ManagedMetadataValue : MetaDataValue
  {
    private bool _addValueIfNotExist = false;
    
    public ManagedMetadataValue(string value , bool addValueIfNotExist)
      :base(value)
    {
      _addValueIfNotExist = addValueIfNotExist;
    }

    public ManagedMetadataValue(string value, string[] destFieldNames,bool addValueIfNotExist)
      : base(value, destFieldNames)
    {
      _addValueIfNotExist = addValueIfNotExist;
    }

    public bool addValueIfNotExist()
    {
      return _addValueIfNotExist;
    }

  }
}
