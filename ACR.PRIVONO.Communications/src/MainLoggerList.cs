/*
 * Keeps an ordered, typed list of MainLogger objects on top of CollectionBase. Each call here
 * passes straight to the base list.
 */
namespace ACR.PRIVONO.Communications
{
  using System;
  using System.Collections;

  /// <summary>Loggers List Collection.</summary>
  /// <remarks>Contain transaction records.</remarks>
  public class MainLoggerList : CollectionBase {

    public MainLogger this[int index] {
      get {
        return (MainLogger)base.List[index]; }
      set {
        base.List[index] = value; } }
    public int Add(MainLogger logger) {
      return base.List.Add(logger); }
    public void Insert(int index, MainLogger logger) {
      base.List.Insert(index, logger); }
    /// <summary>
    /// Throws ArgumentException when the logger is not in the list, rather than doing nothing.
    /// </summary>
    public void Remove(MainLogger logger) {
      base.List.Remove(logger); }
    public bool Contains(MainLogger logger) {
      return base.List.Contains(logger); }
  }
}
