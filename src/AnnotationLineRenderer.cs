/*
 * Keeps a list of 3D points in step with a LineRenderer that Init adds to the same object, so Init
 * must run before any other method. Points are appended or overwritten through SetPosition.
 * SplitAt erases the part of the line around one point: it copies the remaining ends into new
 * sibling line objects, registers them with the scene's AnnotationManager, and then hides this
 * line.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnnotationLineRenderer : MonoBehaviour {
   public List<Vector3> positions;
	LineRenderer line;
   public float width;
	public Material material;
   /// <summary>
   /// Init overwrites this with the line width, so after a split any end piece shorter than one
   /// width is thrown away.
   /// </summary>
   float minLenghtAtSplit = .02f;

	// Use this for initialization
	public void Init (float width, Material material) {
      positions = new List<Vector3> ();
		line = gameObject.AddComponent<LineRenderer>();
		line.SetWidth(width,width);
		line.SetVertexCount(0);
		line.material = material;
      this.width = width;
      this.minLenghtAtSplit = width;
      this.material = material;
	}

   public void Init(float startWidth, float endWidth, Material material)
   {
       positions = new List<Vector3>();
       line = gameObject.AddComponent<LineRenderer>();
       line.SetWidth(startWidth, endWidth);
       line.SetVertexCount(0);
       line.material = material;
       this.width = startWidth;
       this.minLenghtAtSplit = width;
       this.material = material;
   }

   public void Init(float width, Material material, List<Vector3> pos)
   {
       this.positions = new List<Vector3>();
       this.line = gameObject.AddComponent<LineRenderer>();
       this.line.SetWidth(width, width);
       this.line.material = material;
       this.width = width;
       this.minLenghtAtSplit = width;
       this.material = material;
       // The points list starts empty here, so each SetPosition call below takes the append branch
       // and resizes the renderer itself.
       line.SetVertexCount(pos.Count);
       int i = 0;
       foreach (Vector3 p in pos)
       {
           SetPosition(i++, p);
       }
   }

	/// <summary>
	/// An index equal to the count appends, and a lower index overwrites. A higher index is only
	/// logged and the point is dropped, so new points must arrive in order.
	/// </summary>
	public void SetPosition(int index, Vector3 pos) {
      if(positions.Count == index) {
         positions.Add( pos );
		   line.SetVertexCount( positions.Count );
         line.SetPosition( index , pos );
      } else if( positions.Count > index ) {
         positions[index] = pos;
         line.SetPosition( index , pos );
      } else {
         Debug.Log("Problem here, count is " + positions.Count + " and index is " + index);
      }

	}

   /// <summary>
   /// Remove points from the current annotation before the given index
   /// </summary>
   /// <param name="index"></param>
   public void RemoveAllPointsBefore(int index)
   {
       if (positions.Count <= 0)
       {
           return;
       }
       // Keeps points from index onward, so 5 points with index 2 leaves 3. Every renderer vertex
       // is rewritten because the indices shift down.
       positions = positions.GetRange(index, positions.Count - index);
       this.line.SetVertexCount(positions.Count);
       for (int i = 0; i < positions.Count; i++)
       {
           this.line.SetPosition(i, positions[i]);
       }
   }

   // Return all positions
   public List<Vector3> GetPositions()
   {
       // Returns the field itself, so callers share the same list.
       return positions;
   }

   /// <summary>
   /// Splits the current annotation around the given index 
   /// </summary>
   /// <param name="index"></param>
   /// <param name="size"></param>
    public void SplitAt(int index, float size)
    {
        // Needs an active object named AnnotationManager in the scene.
        AnnotationManager manager = GameObject.Find("AnnotationManager").GetComponent<AnnotationManager>();
        // Walks backward to the first point at least size away from the split point, or ends at -1
        // if there is none.
        int firstLine = index;
        for (; firstLine >= 0; firstLine--)
        {
            if (Vector3.Distance(positions[index], positions[firstLine]) >= size)
            {
                break;
            }
        }

        // Walks forward the same way, or ends at Count if there is none. For points 1 apart at x =
        // 0, 1, 2, 3 with index 2 and size 1.5, firstLine becomes 0 and secondLine becomes 4, so
        // neither piece is built.
        int secondLine = index + 1;
        for (; secondLine < positions.Count; secondLine++)
        {
            if (Vector3.Distance(positions[index], positions[secondLine]) >= size)
            {
                break;
            }
        }
        // Only add when we had at least 2 points (0 .. 1)
        if (firstLine > 0)
        {
            GameObject startObject = new GameObject("line");
            startObject.transform.parent = transform.gameObject.transform.parent;
            AnnotationLineRenderer lr = startObject.AddComponent<AnnotationLineRenderer>();
            lr.Init(width, material);
            // Summed segment lengths of the start piece, compared against minLenghtAtSplit.
            float startLength = 0;
            for (int i = 0; i <= firstLine; i++)
            {
                if (i > 0 && i <= firstLine)
                {
                    startLength += Vector3.Distance(positions[i], positions[i - 1]);
                }
                lr.SetPosition(i, positions[i]);
            }
            if (startLength < minLenghtAtSplit)
            {
                Destroy(startObject);
            }
            else
            {
                manager.AddSplitLineToUndoStep(startObject);
            }
        }
        // Only add when we have at least 2 points (0 .. 1)
        if (secondLine < (positions.Count - 1))
        {
            // Create a line for the second part, from the end point to the current index
            GameObject endObject = new GameObject("line");
            endObject.transform.parent = transform.gameObject.transform.parent;
            AnnotationLineRenderer lr = endObject.AddComponent<AnnotationLineRenderer>();
            lr.Init(width, material);
            float endLength = 0;

            // Copies the end piece in reverse, so the new line runs from the last point back to
            // secondLine.
            for (int i = (positions.Count - 1); i >= secondLine; i--)
            {
                if (i > secondLine)
                {
                    endLength += Vector3.Distance(positions[i], positions[i - 1]);
                }
                lr.SetPosition((positions.Count - 1 - i), positions[i]);
            }
            // Pieces that are too short are destroyed instead of being added to the undo step.
            if (endLength < minLenghtAtSplit)
            {
                Destroy(endObject);
            }
            else
            {
                manager.AddSplitLineToUndoStep(endObject);
            }
        }

        //Hide the current line
        gameObject.SetActive(false);
        // The original is hidden rather than destroyed and is recorded as erased in the same undo
        // step as its pieces.
        manager.AddErasedLineToUndoStep(this.gameObject);
    }

    public void SetMaterial(Material mat)
    {
        this.material = mat;
        // Updates both the stored material, which split pieces copy, and the renderer.
        this.line.material = mat;
    }
}
