/*
 * Takes its group data from the DataSerializableProxyBehavior on the same object, cast to
 * ObstacleGroupData; SerializeObstacles writes nothing back.
 */
using UnityEngine;

// 障碍组: ObstacleGroupData 在这份代码里没有字段, 没有要写回的内容
public class ObstacleGroup : MonoBehaviour
{
    public ObstacleGroupData obstacleGroupData;

    public void TransObstacleGroup()
    {
        obstacleGroupData = (ObstacleGroupData)GetComponent<DataSerializableProxyBehavior>().dataSerializable;
    }

    public void SerializeObstacles()
    {
    }
}
