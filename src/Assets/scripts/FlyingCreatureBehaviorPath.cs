/*
 * Flying creature that loops through pathNodes in order instead of roaming; it skips the base
 * Update, so the roam timer never runs. Within 1 unit of a node it waits that node's NodeWait
 * time, or not at all without one, then targets the next node, wrapping from the last back to the
 * first.
 */
using UnityEngine;

public class FlyingCreatureBehaviorPath : FlyingCreatureBehavior
{
    [SerializeField] GameObject[] pathNodes;
    int currentNode;
    float nodeTimer;


    // Update is called once per frame
    protected override void Update()
    {
        if ((this.transform.position - pathNodes[currentNode].transform.position).magnitude <= 1)
        {
            NodeWait n = pathNodes[currentNode].GetComponent<NodeWait>();

            if (n != null && nodeTimer < n.waitTime)
            {
                nodeTimer += Time.deltaTime;
            }
            else
            {
                nodeTimer = 0;

                if (currentNode >= pathNodes.Length - 1)
                {
                    currentNode = 0;
                }
                else
                {
                    currentNode += 1;
                }
            }
        }

        followPath(pathNodes[currentNode].transform);
        goTowards(destination);
    }
}
