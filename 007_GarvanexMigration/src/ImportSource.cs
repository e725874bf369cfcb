using System;

namespace Garvanex.Migration
{
  [Serializable]
  public class ImportSource
  {
    public string ImportId { get; set; }

    public string ItemId { get; set; }

    public byte[] BinaryData { get; set; }

    /// <summary>
    /// Equality uses only ImportId and ItemId, so instances that differ only in BinaryData compare
    /// equal; a null or non-ImportSource argument returns false.
    /// </summary>
    public override bool Equals(object other)
    {
      var another = other as ImportSource;
      return another != null && ImportId == another.ImportId && ItemId == another.ItemId;
    }

    /// <summary>
    /// Hashes the same two ids that Equals compares, so equal instances get matching hash codes.
    /// </summary>
    public override int GetHashCode()
    {
      return Garvanex.Infrastructure.Utililities.HashHelper.GetHashCode(ImportId, ItemId);
    }
  }
}
