/// <summary>
/// 鱼斩创建工厂方式
/// </summary>
public class FishPushFactory:DefaultDataSerializableFactory<FishPushData>
{
}
