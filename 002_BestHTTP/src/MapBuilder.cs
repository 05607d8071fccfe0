/*
 * Builds a walkable grid from a width, a height and obstacle cells, and answers shortest-path
 * queries over it with four-direction A*. Each rebuild creates a fresh Map and AStar, and GetPath
 * converts the resulting node chain into a list of cells that excludes the start.
 */
using System.Collections.Generic;
using UnityEngine;
using GarnoTo.AStarLib;

/// <summary>
/// 可行走地图的构建
/// </summary>
public class MapBuilder
{
    private Map _map;
    private AStar _aStar;
    private int _width;
    private int _height;
    private List<Vector2Int> _obstacles = new List<Vector2Int>();

    public MapBuilder(int width, int height, List<Vector2Int> obstacles = null)
    {
        _width = width;
        _height = height;
        SetObstacleAndRebuild(obstacles);
    }

    public int Width
    {
        get { return _width; }
    }

    public int Height
    {
        get { return _height; }
    }

    public void SetObstacleAndRebuild(List<Vector2Int> obstacles)
    {
        ReBuildMap(obstacles);
    }

    public void AddObstacleAndRebuild(Vector2Int obstacle)
    {
        // Duplicates are ignored; otherwise the cell is appended to the stored list and the whole
        // grid is rebuilt.
        if (_obstacles.Contains(obstacle))
            return;
        _obstacles.Add(obstacle);
        ReBuildMap(_obstacles);
    }

    public void ReBuildMap(List<Vector2Int> obstacles)
    {
        // Keeps the caller's list itself, so later AddObstacleAndRebuild calls append into it; a
        // null list is swapped for a new empty one below.
        _obstacles = obstacles;
        // Rows are y and columns x, matching Map, whose Height is the row count and whose indexer
        // reads map[y, x].
        var aMapArray = new int[_height, _width];
        for (int i = 0; i < aMapArray.GetLength(0); i++)
        {
            for (int j = 0; j < aMapArray.GetLength(1); j++)
            {
                aMapArray[i, j] = 0;
            }
        }

        _map = new Map(aMapArray);

        if (_obstacles == null)
        {
            _obstacles = new List<Vector2Int>();
        }

        for (int i = 0; i < _obstacles.Count; i++)
        {
            // 1 marks a blocked cell, since AStar walks only on 0; an obstacle outside the grid
            // throws IndexOutOfRangeException.
            _map.map[_obstacles[i].y, _obstacles[i].x] = 1;
        }

        _aStar = new AStar(_map);
        _aStar.AllDirection = false;
    }

    public List<Vector2Int> GetPath(Vector2Int startNode, Vector2Int endNode)
    {
        var result = new List<Vector2Int>();
        _aStar.Start = new StarNode(startNode);
        _aStar.End = new StarNode(endNode);
        _aStar.StartSearchPath();
        var nodes = _aStar.Path;
        // No path gives an empty list rather than null.
        if (nodes == null || nodes.Count == 0)
            return new List<Vector2Int>(); //可以直接使用空列表了
        foreach (StarNode s in nodes)
        {
            var a = new Vector2Int(s.X, s.Y);
            result.Add(a);
        }
        if (result != null && result.Count > 0)
        {
            // Path already ends at the end node; this appends it only if it is missing.
            if (result[result.Count-1]!=endNode)
            {
                result.Add(endNode);
            }
        }
        // Drops the start cell so the list holds only the cells to move through. E.g. (0,0) to
        // (2,0) on an empty grid returns (1,0), (2,0), and a start equal to the end returns an
        // empty list.
        if (result.Contains(startNode))
        {
            result.Remove(startNode);
        }
        return result;
    }
}
