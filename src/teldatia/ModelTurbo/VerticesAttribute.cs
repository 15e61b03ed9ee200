/*
 * Holds one river row: parallel vertex, colour and UV lists plus per-segment vertex counts.
 * Reverse reverses a list in place and returns that same list.
 */
using System.Collections.Generic;
using UnityEngine;

//一个路径点的顶点信息
public class VerticesAttribute
{
    //反转列表并返回
    public List<T> Reverse<T>(List<T> list)
    {
        list.Reverse();
        return list;
    }

    public List<Vector3> vertices = new List<Vector3>();
    public List<Color32> colors = new List<Color32>();
    public List<Vector2> uvs = new List<Vector2>();

    //每个分段的顶点数
    public int[] counts = new int[3];
}
