using UnityEngine;

/// <summary>
/// A track piece. Over its Length it turns by Turn degrees of yaw and climbs by Slope degrees.
/// </summary>
public class RollercoasterNode : MonoBehaviour
{
	public string Id;

	public float Length = 10f;

	public float Turn;

	public float Slope;

	public bool IsFinalNode;

	public SupportController Support;

	public GameObject LastMarker;

	private RollercoasterNode nextNode;

	private RollercoasterNode previousNode;

	public bool IsFinalized { get; private set; }

	public float GetLength()
	{
		return Length;
	}

	public Quaternion GetRotationAt(float position)
	{
		return transform.rotation * Quaternion.Euler(-Slope * position / Length, Turn * position / Length, 0f);
	}

	/// <summary>
	/// The start plus the direction of travel summed over 10 equal steps.
	/// </summary>
	public Vector3 GetPositionAt(float position)
	{
		Vector3 result = transform.position;
		for (int i = 0; i < 10; i++)
		{
			result += GetRotationAt(position * (i + 0.5f) / 10f) * Vector3.forward * (position / 10f);
		}
		return result;
	}

	/// <summary>
	/// A child "End" placed at the piece's end, where the next piece starts.
	/// </summary>
	public Transform GetEnd()
	{
		Transform end = transform.Find("End");
		if (end == null)
		{
			end = new GameObject("End").transform;
			end.parent = transform;
		}
		end.position = GetPositionAt(Length);
		end.rotation = GetRotationAt(Length);
		return end;
	}

	public void Init(Transform start)
	{
		transform.position = start.position;
		transform.rotation = start.rotation;
	}

	public void SetNextNode(RollercoasterNode node)
	{
		nextNode = node;
		if (node != null)
		{
			node.previousNode = this;
		}
	}

	public RollercoasterNode GetNextNode()
	{
		return nextNode;
	}

	public bool IsSameType(RollercoasterNode node)
	{
		return node != null && string.Equals(Id, node.Id);
	}

	/// <summary>
	/// Marks the piece as placed; its support shows only with withSupport.
	/// </summary>
	public void Finalize(bool withSupport)
	{
		IsFinalized = true;
		if (Support != null)
		{
			Support.gameObject.SetActive(withSupport);
		}
	}

	public void CheckSupports()
	{
		if (Support != null && Support.gameObject.activeSelf)
		{
			Support.Place(transform.position);
		}
	}

	public void SetIsLast(bool isLast)
	{
		if (LastMarker != null)
		{
			LastMarker.SetActive(isLast);
		}
	}

	/// <summary>
	/// True when the middle of this piece is within 1 unit of the middle of another placed piece
	/// that is neither its next nor its previous one.
	/// </summary>
	public bool IsCollided()
	{
		Vector3 middle = GetPositionAt(Length / 2f);
		foreach (RollercoasterNode node in Object.FindObjectsOfType<RollercoasterNode>())
		{
			if (node != this && node.IsFinalized && node != nextNode && node != previousNode
				&& (node.GetPositionAt(node.Length / 2f) - middle).sqrMagnitude < 1f)
			{
				return true;
			}
		}
		return false;
	}
}
