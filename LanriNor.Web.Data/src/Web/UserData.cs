using System;

namespace LanriNor.Data.Web;

/// <summary>
/// A stored configuration entry: shared when UserId is null, else one user's. Data holds the
/// text as given; with a ContentType it is a JSON byte array sent back as a file.
/// </summary>
public partial class UserData
{
    public int Id { get; set; }

    public string? UserId { get; set; }

    public string Label { get; set; } = null!;

    public string? ContentType { get; set; }

    public string? Data { get; set; }

    public string? CreatedBy { get; set; }

    public DateTime CreatedTime { get; set; }

    public string? UpdatedBy { get; set; }

    public DateTime UpdatedTime { get; set; }
}
