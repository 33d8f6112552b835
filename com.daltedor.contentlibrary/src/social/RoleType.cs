namespace com.daltedor.contentlibrary.social
{
  /// <summary>
  /// Sharing roles as SharePoint numbers them; the values match the ShareAccess codes of the same
  /// name.
  /// </summary>
  public enum RoleType
  {
    None = 0,
    View = 1,
    Edit = 2,
    Owner = 3
  }
}
