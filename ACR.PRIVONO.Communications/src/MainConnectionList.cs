/*
 * Keeps an ordered list of MainConnection objects on top of CollectionBase. Callers read, add,
 * insert, remove and look up items as MainConnection rather than casting items from the untyped
 * list themselves.
 */
namespace ACR.PRIVONO.Communications
{
  using System;
  using System.Collections;

  /// <summary>Connections List Collection.</summary>
  public class MainConnectionList : CollectionBase {

    public MainConnection this[int index] {
      get {
        return (MainConnection)base.List[index]; }
      set {
        base.List[index] = value; } }
    /// <summary>
    /// Returns the zero-based index of the appended item; a null connection is refused with
    /// ArgumentNullException.
    /// </summary>
    public int Add(MainConnection connection) {
      return base.List.Add(connection); }
    public void Insert(int index, MainConnection connection) {
      base.List.Insert(index, connection); }
    public void Remove(MainConnection connection) {
      base.List.Remove(connection); }
    public bool Contains(MainConnection connection) {
      return base.List.Contains(connection); }
  }
}
