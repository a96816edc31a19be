using System;

/// <summary>
/// The result of a server query, held by GameData.resultQuery; nothing reads it.
/// </summary>
[Serializable]
public class GD_QueryResult
{
}
