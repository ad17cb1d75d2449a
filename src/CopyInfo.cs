/// <summary>
/// 副本信息
/// </summary>
public class CopyInfo
{
}
