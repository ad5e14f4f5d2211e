/*
 * Moves a coaster trolley along a chain of track nodes without physics, then hands it to physics
 * when the track runs out. AttachToNode places it at the start of a node and Launch starts it
 * moving. Each Update advances it along the current node and steps to the next node once it passes
 * the node's length. A trailing wagon is placed a fixed distance behind, along the last ten nodes
 * visited. Failure is raised after more than three seconds of flight or a fall below -10;
 * end-station triggers raise success and star triggers collect stars.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TrolleyController : MonoBehaviour
{
	public TrolleyCameraController CameraPrefab;

	public float WagonOffset = 2.5f;

	public float SpeedCoef = 1f;

	[SerializeField]
	private Transform Wagon;

	public Rigidbody Body;

	private TrolleyCameraController camera;

	private bool isLaunched;

	private bool isFinished;

	private RollercoasterNode node;

	private float posInNode;

	private float acceleration = 1f;

	private float speed = 1f;

	private LinkedList<RollercoasterNode> lastNodes = new LinkedList<RollercoasterNode>();

	private Vector3 velocity;

	/// <summary>
	/// Time.time when physics took over; 0 means the trolley is not in flight.
	/// </summary>
	private float firstTimeInFlightMode;

	public event Action OnFailed;

	public event Action OnSucceed;

	public event Action<GameObject> OnStarCollected;

	private void Awake()
	{
		isLaunched = false;
		isFinished = false;
		Body.isKinematic = true;
	}

	public TrolleyCameraController GetCamera()
	{
		if (camera == null)
		{
			camera = Instantiate(CameraPrefab.gameObject).GetComponent<TrolleyCameraController>();
			camera.SetTargetTransform(transform);
		}
		return camera;
	}

	private void Update()
	{
		if (isLaunched && node != null)
		{
			if (!node.IsFinalNode)
			{
				// forward.y is the track slope: facing down at -0.5 adds 0.6 per second, and level
				// track loses 0.1 per second. Speed stays between 0.3 and 4.
				acceleration = -(Body.transform.forward.y - 0.1f) * Time.deltaTime;
				speed = Mathf.Clamp(speed + acceleration, 0.3f, 4f);
			}
			else
			{
				// On the final node the trolley eases toward a crawl instead.
				speed = Mathf.Lerp(speed, 0.1f, 0.2f);
			}
			// At speed 1 with SpeedCoef 1, this covers 15 units per second.
			posInNode += 15f * SpeedCoef * speed * Time.deltaTime;
			if (posInNode > node.GetLength())
			{
				// The overshoot carries into the next node, and at most one node is stepped per
				// frame.
				posInNode -= node.GetLength();
				node = node.GetNextNode();
				lastNodes.AddLast(node);
				if (lastNodes.Count > 10)
				{
					lastNodes.RemoveFirst();
				}
			}
			if (node != null)
			{
				// Per-frame displacement, kept for the launch velocity in SetFlightMode.
				velocity = node.GetPositionAt(posInNode) - Body.position;
				Body.transform.position = node.GetPositionAt(posInNode);
				Body.transform.rotation = node.GetRotationAt(posInNode);
				if (Wagon != null)
				{
					// Walks back through earlier nodes, adding each one's length, until the offset
					// lands inside a node. For example, 1 unit into a node with an offset of 2.5
					// and a previous node 10 long puts the wagon at 8.5 on that previous node.
					float wagonPos = posInNode - WagonOffset;
					LinkedListNode<RollercoasterNode> wagonNode = lastNodes.Last;
					while (wagonPos < 0f && wagonNode != null)
					{
						wagonNode = wagonNode.Previous;
						if (wagonNode != null)
						{
							wagonPos += wagonNode.Value.GetLength();
							continue;
						}
						break;
					}
					if (wagonNode == null)
					{
						// If the history does not reach far enough back, the wagon uses a fixed
						// offset along world -z.
						Wagon.position = Body.transform.position + new Vector3(0f, 0f, -WagonOffset);
						Wagon.rotation = Body.transform.rotation;
					}
					else
					{
						Wagon.position = wagonNode.Value.GetPositionAt(wagonPos);
						Wagon.rotation = wagonNode.Value.GetRotationAt(wagonPos);
					}
				}
			}
			else if (!isFinished)
			{
				SetFlightMode();
			}
		}
		else if (node == null && !isFinished)
		{
			SetFlightMode();
		}
		if (!isFinished)
		{
			// Checking for a time above 1 keeps the zero reset value from counting as flight.
			bool isFlightTimedOut = firstTimeInFlightMode > 1f && Time.time - firstTimeInFlightMode > 3f;
			if (isFlightTimedOut || transform.position.y < -10f)
			{
				firstTimeInFlightMode = 0f;
				isLaunched = false;
				if (this.OnFailed != null)
				{
					this.OnFailed();
				}
			}
		}
	}

	private void SetFlightMode()
	{
		// The kinematic flag makes this run only on the first change to physics.
		if (Body.isKinematic)
		{
			Body.isKinematic = false;
			// Scales the last per-frame step into a launch velocity, adds a downward push and
			// gives a random spin.
			Body.velocity = velocity * 50f + new Vector3(0f, -5f, 0f);
			Body.angularVelocity = new Vector3(0f, UnityEngine.Random.Range(-30, 30), 0f);
			firstTimeInFlightMode = Time.time;
		}
	}

	public void AttachToNode(RollercoasterNode node, bool isFinished = false)
	{
		this.node = node;
		this.isFinished = isFinished;
		posInNode = 0f;
		Body.transform.position = node.GetPositionAt(posInNode);
		Body.transform.rotation = node.GetRotationAt(posInNode);
		if (Wagon != null)
		{
			Wagon.position = Body.transform.position + new Vector3(0f, 0f, -WagonOffset);
			Wagon.rotation = Body.transform.rotation;
		}
		Body.isKinematic = true;
		Body.velocity = Vector3.zero;
		Body.angularVelocity = Vector3.zero;
		lastNodes.Clear();
		lastNodes.AddLast(node);
	}

	public void SetFinished(bool isFinished = false)
	{
		this.isFinished = isFinished;
	}

	public void Launch()
	{
		isLaunched = true;
		isFinished = false;
		speed = 1f;
		acceleration = 0f;
	}

	private void OnTriggerEnter(Collider other)
	{
		// Success counts only while the trolley is still on the track and not already finished.
		if (!isFinished && node != null && other.gameObject.CompareTag("EndStation") && this.OnSucceed != null)
		{
			this.OnSucceed();
		}
		if (other.gameObject.CompareTag("Star"))
		{
			bool isCollected = other.gameObject.GetComponent<StarController>().Collect();
			if (isCollected && this.OnStarCollected != null)
			{
				this.OnStarCollected(other.gameObject);
			}
		}
	}
}
