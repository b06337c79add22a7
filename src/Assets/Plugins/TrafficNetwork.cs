/*
 * Holds a graph of local-space points joined by undirected lines, along which agents move from
 * point to point. RefreshPoints, called from Start, converts the points to world space and builds
 * each point's neighbour list. The query methods read those world positions, so they reflect the
 * transform as of the last refresh. The selected point and line only change the colour of editor
 * gizmos.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class Pair
{
	/// <summary>
	/// Indices into Points for the two ends of a line.
	/// </summary>
	public int A;
	public int B;
}

[Serializable]
public class LinkedPoint
{
	public int[] AdjPointIDs;
}

[Serializable]
public class TrafficNetwork : MonoBehaviour
{
	public Vector3[] Points;
	public int SelectedPoint;
	public Vector3[] AbsPoints;
	public Pair[] Lines;
	public int SelectedLine;
	public LinkedPoint[] LinkedPoints;
	
	public virtual void RefreshPoints()
	{
		AbsPoints=new Vector3[(Points).Length];
		var i=0;
		for (; i < Points.Length; i++) {
			AbsPoints[i]=transform.TransformPoint(Points[i]);
		}
		var adjpoints=new UnityScript.Lang.Array[(Points).Length];
		i=0;
		for (; i < Points.Length; i++) adjpoints[i]=new UnityScript.Lang.Array(0);
		var lineIndex=0;
		for (; lineIndex < Lines.Length; lineIndex++) {
			// Each line is added in both directions. A duplicate line adds a neighbour twice,
			// making it likelier to be picked.
			adjpoints[Lines[lineIndex].A].Push(Lines[lineIndex].B);
			adjpoints[Lines[lineIndex].B].Push(Lines[lineIndex].A);
		}
		LinkedPoints=new LinkedPoint[(Points).Length];
		i=0;
		for (; i < Points.Length; i++){
			LinkedPoints[i]=new LinkedPoint();
			LinkedPoints[i].AdjPointIDs=adjpoints[i].ToBuiltin(typeof(int)) as int[];
		}
	}
	
	public virtual void OnDrawGizmosSelected()
	{
		var i=0;
		for (; i < Points.Length; i++) {
			if (i == SelectedPoint) Gizmos.color=Color.red;
			else Gizmos.color=Color.blue;
			Gizmos.DrawSphere(transform.TransformPoint(Points[i]),1.0f);
		}
		i=0;
		for (; i < Lines.Length; i++) {
			if (i == SelectedLine) Gizmos.color=Color.red;
			else Gizmos.color=Color.blue;
			Gizmos.DrawLine(transform.TransformPoint(Points[Lines[i].A]),transform.TransformPoint(Points[Lines[i].B]));
		}
	}
	
	public virtual void Start()
	{
		RefreshPoints();
	}
	
	public virtual int GetNextPointRandom(int current)
	{
		// Random.Range with ints excludes the upper bound, so each entry in the neighbour list has
		// an equal chance.
		int index=UnityEngine.Random.Range(0,LinkedPoints[current].AdjPointIDs.Length);
		return LinkedPoints[current].AdjPointIDs[index];
	}
	
	public virtual bool CheckIfPointReached(Vector3 p,int index,float radius)
	{
		// Squared distances are compared to avoid a square root; a point exactly at radius does
		// not count as reached.
		float sqr=(p - AbsPoints[index]).sqrMagnitude;
		return 	sqr < radius*radius;
		
	}
	
	public virtual Vector3 GetNearestPoint(Vector3 p)
	{
		int index=GetNearestPointIndex(p);
		// Falls back to the world origin when there are no points.
		return  index!= -1? AbsPoints[index]: Vector3.zero;
	}
	
	
	public virtual int GetNearestPointIndex(Vector3 p)
	{
		int ans;
		// Returns -1 for an empty network. On ties the lowest index wins, because only a strictly
		// smaller distance replaces it.
		if (Points.Length == 0) ans=- 1;
		else {
			float mind=(p - AbsPoints[0]).sqrMagnitude;
			int minIndex=0;
			var i=0;
			for (; i < Points.Length; i++) {
				float dist=(p - AbsPoints[i]).sqrMagnitude;
				if (dist < mind){
					mind=dist;
					minIndex=i;
				}
			}
			ans=minIndex;
		}
		return ans;
	}
	
	public virtual void Update()
	{
	}
}
