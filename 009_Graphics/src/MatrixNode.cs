/*
 * Simulates one node of a spring-connected grid and builds the curved, colour-graded line strips
 * that link it to its right and lower neighbours. Each node is pulled toward its start position
 * and damped by its velocity. It is also pushed or pulled by up to four neighbours, depending on
 * how far each sits from the grid's standard spacing. The code expects this order within a frame:
 * ResetInUpdate clears force and sets colour, then Update integrates motion. UpdateNodeOrientation
 * must then run on every node before UpdateRenderPoints, because the curves read the neighbours'
 * direction vectors and colours. CopyRenderPointsToVertices finally moves each node's strip into a
 * shared vertex array.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Shared.Graphics;
using Shared.ResourceManagement;

namespace Graphics
{
	public class MatrixNode
	{
		/// <summary>
		/// Owning grid; it supplies the descriptor constants, canvas bounds, standard spacings and
		/// the points-per-connection count that every node reads.
		/// </summary>
		MatrixFX matrix;

		// Referencias a los nodos adjacentes
		MatrixNode up = null;
		/// <summary>
		/// A null neighbour marks a grid border: it locks movement on that axis and collapses the
		/// matching render segment onto this node.
		/// </summary>
		MatrixNode down = null;
		MatrixNode left = null;
		MatrixNode right = null;

		// Posición inicial
		Vector3 iniPos;

		// Posición actual
		Vector3 pos;

		// Velocidad actual
		Vector3 vel = new Vector3(0, 0, 0);

		// Suma de todas las fuerzas que influyen sobre el nodo
		Vector3 force = new Vector3(0, 0, 0);

		// Vectores de dirección horizontal y vertical para calcular los puntos de
		// render de las lineas entre dos nodos
		Vector3 horizontalDir;
		/// <summary>
		/// Both are recomputed by UpdateNodeOrientation and read by the neighbours' render-point
		/// passes, so they hold the previous values until that method runs.
		/// </summary>
		Vector3 verticalDir;

		// Color
		Vector3 color;

		// Covered by another sprite or not
		bool covered = false;

		// Time since the given state - changed
		float timeSinceCovered = 0;

		// Render points
		Vector3[] renderPoints;
		/// <summary>
		/// Both buffers hold 2 * NumPointsPerConnection + 1 entries: the strip from the right
		/// neighbour to this node, then the strip from this node toward the down node, then the
		/// down node's position.
		/// </summary>
		Color[] renderColors;

		/// <summary>
		/// Starts at rest at its initial position; with five points per connection each buffer gets
		/// 11 entries.
		/// </summary>
		public MatrixNode(MatrixFX matrix, Vector3 iniPos)
		{
			this.matrix = matrix;
			this.iniPos = iniPos;

			this.pos = iniPos;

			this.renderPoints = new Vector3[2 * matrix.NumPointsPerConnection + 1];
			this.renderColors = new Color[2 * matrix.NumPointsPerConnection + 1];
		}

		GraphicsDevice Graphics { get { return matrix.Graphics; } }
		ContentManager Content { get { return matrix.Content; } }
		CanvasInfo Canvas { get { return matrix.CanvasInfo; } }
		MatrixDesc Descriptor { get { return matrix.Descriptor; } }

		float SpringK { get { return matrix.Descriptor.SpringK; } }
		/// <summary>
		/// Covered nodes use the base damping scaled by DampingFactorWhenCovered; for example
		/// Damping 2 and factor 0.5 give 1 while covered.
		/// </summary>
		public float Damping
		{
			get
			{
				float damping = matrix.Descriptor.Damping;

				if (covered)
					damping *= matrix.Descriptor.DampingFactorWhenCovered;

				return damping;
			}
		}

		public MatrixNode Up { get { return up; } set { up = value; } }
		public MatrixNode Down { get { return down; } set { down = value; } }
		public MatrixNode Left { get { return left; } set { left = value; } }
		public MatrixNode Right { get { return right; } set { right = value; } }

		/// <summary>
		/// Nodes on the left or right border keep their initial X, and top or bottom border nodes
		/// keep their initial Y, which pins the grid's edges in place.
		/// </summary>
		public bool LockedXMovement { get { return (left == null || right == null); } }
		public bool LockedYMovement { get { return (up == null || down == null); } }

		public Vector3 IniPos { get { return iniPos; } }
		public Vector3 Pos { get { return pos; } }
		public Vector3 Force { get { return force; } set { force = value; } }
		public Vector3 HorizontalDir { get { return horizontalDir; } }
		public Vector3 VerticalDir { get { return verticalDir; } }
		public Vector3 NodeColor { get { return color; } set { color = value; } }
		/// <summary>
		/// Only an actual change restarts the timer, so setting the same value again does not
		/// interrupt a colour fade.
		/// </summary>
		public bool Covered { get { return covered; } set { if (covered != value) { covered = value; timeSinceCovered = 0; } } }

		public float TimeSinceCovered { get { return timeSinceCovered; } }

		/// <summary>
		/// Must run before forces are added for the frame, because it zeroes the accumulated force.
		/// Colour moves linearly from BaseColor to CoveredColor as covered time grows; with 0.5
		/// covered and TimeToChangeColor 2, t is 0.25. The timer restarts at 0 on uncovering and
		/// only grows while covered, so an uncovered node returns straight to BaseColor.
		/// </summary>
		public void ResetInUpdate()
		{
			force = new Vector3(0, 0, 0);

			// Calculamos el color
			float t = timeSinceCovered / matrix.Descriptor.TimeToChangeColor;
			t = Math.Min(t, 1.0f);

			color = (1.0f - t) * matrix.Descriptor.BaseColor + t * matrix.Descriptor.CoveredColor;
		}

		/// <summary>
		/// Integrates with unit mass, so acceleration equals the summed force. Example: SpringK 10,
		/// node 1 unit right of its start, at rest, no neighbours, no damping, deltaTime 0.1: force
		/// is -10 on X, the node moves -0.05 and its velocity becomes -1. Neighbour positions are
		/// read as they stand, so neighbours updated earlier in the same pass already show their
		/// new positions.
		/// </summary>
		public void Update(float deltaTime)
		{
			if (covered)
				timeSinceCovered += deltaTime;

			// Components are clamped because external code may set NodeColor outside 0 to 1 before
			// it is turned into a Color.
			color.X = MathHelper.Clamp(color.X, 0, 1);
			color.Y = MathHelper.Clamp(color.Y, 0, 1);
			color.Z = MathHelper.Clamp(color.Z, 0, 1);

			// Calculamos la fuerza total de todos los nodos adyacentes
			for (int i = 0; i < 1; ++i)
				force += CalculateInfluenceForce();

			// Calculamos las distancias para la fuerza del muelle
			Vector3 forceSpring = SpringK * (iniPos - pos);

			// Calculamos las distancias para el damping
			Vector3 forceDamping = -Damping * vel;

			// Force also keeps whatever was added through the Force setter since ResetInUpdate.
			force += forceSpring + forceDamping;

			// Calculamos la aceleración del nodo
			Vector3 acc = force;

			// Calculamos la nueva posición
			pos += vel * deltaTime + 0.5f * acc * deltaTime * deltaTime;

			// Calculamos la nueva velocidad
			vel += acc * deltaTime;

			// Kill movement
			if (LockedXMovement)
				pos.X = iniPos.X;
			if (LockedYMovement)
				pos.Y = iniPos.Y;

			// Contain it in the canvas
			float left = Canvas.Left;
			float right = Canvas.Right;
			float top = Canvas.Top;
			float bottom = Canvas.Bottom;

			// Y is clamped with Top as the lower bound and Bottom as the upper bound.
			pos.X = MathHelper.Clamp(pos.X, left, right);
			pos.Y = MathHelper.Clamp(pos.Y, top, bottom);
		}

		/// <summary>
		/// Draws only the right and down links, so across all nodes each grid link is drawn once;
		/// the arrow shows the currently accumulated force.
		/// </summary>
		public void DebugRender(DrawHelper drawer)
		{
			if (right != null)
				drawer.DrawLine(pos, right.pos, Color.White);
			if (down != null)
				drawer.DrawLine(pos, down.pos, Color.White);
			drawer.DrawArrow(pos, pos + force, Color.LightBlue, 0.2f);
		}

		/// <summary>
		/// Fills the strip from the right neighbour's position to this node, then from this node
		/// down to the lower neighbour, blending colours linearly between the two node colours.
		/// Example with 4 points: entries 0 to 3 run from the right neighbour to this node, 4 to 7
		/// from this node to the down node, and 8 repeats the down node's position.
		/// </summary>
		public void UpdateRenderPoints()
		{
			int numPts = matrix.NumPointsPerConnection;

			if (numPts == 5)
			{
				UpdateRenderPoints5();
			}

			
			// Calculamos el tramo de conexión hacia el nodo de la derecha
			if (right != null)
			{
				// The right neighbour is the start, so entry 0 sits at the neighbour and entry
				// numPts-1 at this node, matching the colour ramp that goes from the neighbour's
				// colour at t=0 to this node's at t=1.
				CalcRenderPointsForNodes(renderPoints, right, this, numPts, 0, true);

				Vector3 neoColor = right.color;
				for (int i = 0; i < numPts; ++i)
				{
					float t = (float)i / (float)(numPts - 1);
					renderColors[i] = new Color((1.0f - t) * neoColor + t * color);
				}
			}
			else
			{
				// Colapsamos los puntos al mismo nodo
				for (int i = 0; i < numPts; ++i)
				{
					// Without a right link a zero-length strip keeps the vertex layout identical
					// for every node.
					renderPoints[i] = pos;
					renderColors[i] = new Color(color);
				}
			}
			
			// Calculamos el tramo de conexión hacia el nodo de abajo
			int baseOffset = numPts;
			if (down != null)
			{
				// Here this node is the start, so the ramp runs from this node's colour to the
				// down node's.
				CalcRenderPointsForNodes(renderPoints, this, down, numPts, baseOffset, false);

				// Ponemos los colores
				Vector3 neoColor = down.color;
				for (int i = 0; i < numPts; ++i)
				{
					float t = (float)i / (float)(numPts - 1);
					renderColors[baseOffset + i] = new Color((1.0f - t) * color + t * neoColor);
				}

				// En el último punto pintamos el color del nodo neo y lo ponemos en la posición del nodo
				renderPoints[2 * numPts] = down.pos;
				renderColors[2 * numPts] = new Color(neoColor);
			}
			else
			{
				// Colapsamos los puntos al mismo nodo
				for (int i = 0; i <= numPts; ++i)
				{
					// The inclusive loop bound also fills the final entry at 2 * numPts.
					renderPoints[baseOffset + i] = pos;
					renderColors[baseOffset + i] = new Color(color);
				}
			}
		}

		/// <summary>
		/// Walks inward from both ends at once, writing one point at each end per pass. Each end
		/// then advances by dist / numPts along its tangent, and both tangents bend toward the line
		/// joining the moving ends, so the curve leaves each node along its orientation. Example
		/// numPts 5: the first pass writes entries 0 and 4, the second 1 and 3, and the leftover
		/// entry 2 becomes the midpoint; with numPts 4, two passes fill everything.
		/// </summary>
		static void CalcRenderPointsForNodes(Vector3[] points, MatrixNode start, MatrixNode end, int numPts, int offset, bool useHorizontal)
		{
			Debug.Assert(numPts > 0, "You can't calculate points if you have 0 points");

			Vector3 startPos = start.pos;
			// Tangents are chosen so both ends head toward each other: horizontally the start uses
			// its reversed horizontal direction and the end its own; vertically the start uses its
			// vertical direction and the end the reversed one.
			Vector3 startDir = (useHorizontal? -start.horizontalDir : start.verticalDir);
			Vector3 endPos = end.pos;
			Vector3 endDir = (useHorizontal? end.horizontalDir : -end.verticalDir);

			Vector3 dir = endPos - startPos;
			float dist = dir.Length();

			float step = 1.0f / (float)numPts;
			// The step uses the initial straight distance and stays fixed for the whole walk.
			float maxDev = dist * step;

			int border = numPts;
			int i = 0;
			while (border > 1)
			{
				points[offset+i] = startPos;
				points[offset+numPts-i-1] = endPos;

				// Update
				startPos += maxDev * startDir;
				endPos += maxDev * endDir;

				dir = endPos - startPos;
				// Normalising is skipped for near-zero vectors, avoiding division by a tiny length
				// when the ends meet or the tangents cancel.
				if (dir.LengthSquared() > 0.0001f)
					dir.Normalize();

				startDir += dir;
				if (startDir.LengthSquared() > 0.0001f)
					startDir.Normalize();
				endDir -= dir;
				if (endDir.LengthSquared() > 0.0001f)
					endDir.Normalize();

				border -= 2;
				i++;
			}

			if (border == 1)
				points[offset+i] = 0.5f * (startPos + endPos);
		}

		/// <summary>
		/// Copies 2 * NumPointsPerConnection + 1 entries starting at offset; the caller must give
		/// each node its own range in an array long enough to hold it.
		/// </summary>
		public void CopyRenderPointsToVertices(VertexPositionColorTexture[] vertices, int offset)
		{
			int numPts = renderPoints.Length;
			for (int i = 0; i < numPts; ++i)
			{
				vertices[offset+i].Position = renderPoints[i];
				vertices[offset+i].Color = renderColors[i];
			}
		}

		/// <summary>
		/// Each axis direction sums the unit vector from the previous neighbour and the one toward
		/// the next; a missing or coincident neighbour (squared distance not above 0.0001) adds the
		/// axis unit vector instead. Example: left at (0,0), this at (1,0), right at (2,1) gives
		/// (1,0)+(0.707,0.707), normalised to about (0.924,0.383).
		/// </summary>
		public void UpdateNodeOrientation()
		{
			// Calculate horizontal direction
			horizontalDir = new Vector3(0, 0, 0);
			if (left != null && Vector3.DistanceSquared(pos, left.pos) > 0.0001f)
				horizontalDir += Vector3.Normalize(pos - left.pos);
			else
				horizontalDir += new Vector3(1, 0, 0);
			if (right != null && Vector3.DistanceSquared(pos, right.pos) > 0.0001f)
				horizontalDir += Vector3.Normalize(right.pos - pos);
			else
				horizontalDir += new Vector3(1, 0, 0);
			// If the two contributions cancel, the axis unit vector is used, so the direction is
			// never zero.
			if (horizontalDir.LengthSquared() < 0.00001f)
				horizontalDir = new Vector3(1, 0, 0);
			else
				horizontalDir.Normalize();

			// Calculate vertical direction
			verticalDir = new Vector3(0, 0, 0);
			if (up != null && Vector3.DistanceSquared(pos, up.pos) > 0.0001f)
				verticalDir += Vector3.Normalize(pos - up.pos);
			else
				verticalDir += new Vector3(0, 1, 0);
			if (down != null && Vector3.DistanceSquared(pos, down.pos) > 0.0001f)
				verticalDir += Vector3.Normalize(down.pos - pos);
			else
				verticalDir += new Vector3(0, 1, 0);
			if (verticalDir.LengthSquared() < 0.00001f)
				verticalDir = new Vector3(0, 1, 0);
			else
				verticalDir.Normalize();
		}

		/// <summary>
		/// Fixed layout for five points per side: entries 0 to 5 span from the right neighbour to
		/// this node, and 6 to 10 step from this node to the down node. Colours are 0 to 255
		/// integers blended in 80/20 and 60/40 steps with integer division; with red 255 at the
		/// neighbour and 0 here, entries 1 and 2 get 204 and 153.
		/// </summary>
		void UpdateRenderPoints5()
		{
			int thisR = (int)(255.0f * color.X);
			int thisG = (int)(255.0f * color.Y);
			int thisB = (int)(255.0f * color.Z);

			// Horizontal segment first

			int rr, rg, rb;
			Vector3 startPos = pos;
			Vector3 startDir = horizontalDir;

			Vector3 endPos;
			Vector3 endDir;

			if (right != null)
			{
				rr = (int)(255.0f * right.color.X);
				rg = (int)(255.0f * right.color.Y);
				rb = (int)(255.0f * right.color.Z);
				endPos = right.pos;
				endDir = -right.horizontalDir;
			}
			else
			{
				rr = thisR;
				rg = thisG;
				rb = thisB;
				endPos = pos;
				endDir = -horizontalDir;
			}
			
			// Only this vector's length is used; maxDev is one fifth of the distance between the
			// two ends.
			Vector3 dir = startPos - endPos;
			float dist = dir.Length();

			float step = 0.2f;
			float maxDev = dist * step;

			renderPoints[0] = endPos;
			renderColors[0] = new Color(rr, rg, rb);

			renderPoints[5] = startPos;
			renderColors[5] = new Color(thisR, thisG, thisB);

			renderPoints[1] = endPos + maxDev * endDir;
			renderColors[1] = new Color((8 * rr + 2 * thisR) / 10, (8 * rg + 2 * thisG) / 10, (8 * rg + 2 * thisG) / 10);

			renderPoints[4] = startPos + maxDev * startDir;
			renderColors[4] = new Color((2 * rr + 8 * thisR) / 10, (2 * rg + 8 * thisG) / 10, (2 * rg + 8 * thisG) / 10);

			// After one step from each end, both tangents bend toward the line between the two
			// inner points so the second step curves toward the middle; if those points coincide
			// the tangents stay unchanged.
			dir = renderPoints[1] - renderPoints[4];
			if (dir.LengthSquared() > 0.0001f)
			{
				dir.Normalize();

				endDir -= dir;
				endDir.Normalize();
				startDir += dir;
				startDir.Normalize();
			}

			renderPoints[2] = renderPoints[1] + maxDev * endDir;
			renderColors[2] = new Color((6 * rr + 4 * thisR) / 10, (6 * rg + 4 * thisG) / 10, (6 * rg + 4 * thisG) / 10);

			renderPoints[3] = renderPoints[4] + maxDev * startDir;
			renderColors[3] = new Color((4 * rr + 6 * thisR) / 10, (4 * rg + 6 * thisG) / 10, (4 * rg + 6 * thisG) / 10);


			// Vertical segment
			startDir = verticalDir;
			if (down != null)
			{
				rr = (int)(255.0f * down.color.X);
				rg = (int)(255.0f * down.color.Y);
				rb = (int)(255.0f * down.color.Z);
				endPos = down.pos;
				endDir = -down.verticalDir;
			}
			else
			{
				rr = thisR;
				rg = thisG;
				rb = thisB;
				endPos = pos;
				endDir = -verticalDir;
			}
			
			// The vertical segment starts from this node again, since startPos still holds pos.
			dir = endPos - startPos;
			dist = dir.Length();

			maxDev = dist * step;

			renderPoints[10] = endPos;
			renderColors[10] = new Color(rr, rg, rb);

			renderPoints[9] = endPos + maxDev * endDir;
			renderColors[9] = new Color((8 * rr + 2 * thisR) / 10, (8 * rg + 2 * thisG) / 10, (8 * rg + 2 * thisG) / 10);

			renderPoints[6] = startPos + maxDev * startDir;
			renderColors[6] = new Color((2 * rr + 8 * thisR) / 10, (2 * rg + 8 * thisG) / 10, (2 * rg + 8 * thisG) / 10);

			dir = renderPoints[6] - renderPoints[9];
			if (dir.LengthSquared() > 0.0001f)
			{
				dir.Normalize();

				endDir += dir;
				endDir.Normalize();
				startDir -= dir;
				startDir.Normalize();
			}
		
			renderPoints[8] = renderPoints[9] + maxDev * endDir;
			renderColors[8] = new Color((6 * rr + 4 * thisR) / 10, (6 * rg + 4 * thisG) / 10, (6 * rg + 4 * thisG) / 10);

			renderPoints[7] = renderPoints[6] + maxDev * startDir;
			renderColors[7] = new Color((4 * rr + 6 * thisR) / 10, (4 * rg + 6 * thisG) / 10, (4 * rg + 6 * thisG) / 10);


		}

		/// <summary>
		/// Same construction for six points per side in a 13-entry layout. Entries 0 to 6 run from
		/// the right neighbour to this node and 7 to 12 from this node to the down node. Entries 3
		/// and 9 are midpoints whose colours are the plain average of both node colours.
		/// </summary>
		void UpdateRenderPoints6()
		{
			int thisR = (int)(255.0f * color.X);
			int thisG = (int)(255.0f * color.Y);
			int thisB = (int)(255.0f * color.Z);

			// Horizontal segment first

			int rr, rg, rb;
			Vector3 startPos = pos;
			Vector3 startDir = horizontalDir;

			Vector3 endPos;
			Vector3 endDir;

			if (right != null)
			{
				rr = (int)(255.0f * right.color.X);
				rg = (int)(255.0f * right.color.Y);
				rb = (int)(255.0f * right.color.Z);
				endPos = right.pos;
				endDir = -right.horizontalDir;
			}
			else
			{
				rr = thisR;
				rg = thisG;
				rb = thisB;
				endPos = pos;
				endDir = -horizontalDir;
			}
			
			Vector3 dir = startPos - endPos;
			float dist = dir.Length();

			float step = 0.2f;
			float maxDev = dist * step;

			renderPoints[0] = endPos;
			renderColors[0] = new Color(rr, rg, rb);

			renderPoints[6] = startPos;
			renderColors[6] = new Color(thisR, thisG, thisB);

			renderPoints[1] = endPos + maxDev * endDir;
			renderColors[1] = new Color((8 * rr + 2 * thisR) / 10, (8 * rg + 2 * thisG) / 10, (8 * rg + 2 * thisG) / 10);

			renderPoints[5] = startPos + maxDev * startDir;
			renderColors[5] = new Color((2 * rr + 8 * thisR) / 10, (2 * rg + 8 * thisG) / 10, (2 * rg + 8 * thisG) / 10);

			dir = renderPoints[1] - renderPoints[5];
			dir.Normalize();

			endDir -= dir;
			endDir.Normalize();
			startDir += dir;
			startDir.Normalize();

			renderPoints[2] = renderPoints[1] + maxDev * endDir;
			renderColors[2] = new Color((6 * rr + 4 * thisR) / 10, (6 * rg + 4 * thisG) / 10, (6 * rg + 4 * thisG) / 10);

			renderPoints[4] = renderPoints[5] + maxDev * startDir;
			renderColors[4] = new Color((4 * rr + 6 * thisR) / 10, (4 * rg + 6 * thisG) / 10, (4 * rg + 6 * thisG) / 10);

			renderPoints[3] = 0.5f * (renderPoints[2] +	renderPoints[4]);
			renderColors[3] = new Color((rr + thisR) / 2, (rg + thisG) / 2, (rb + thisB) / 2);

			// Vertical segment
			startDir = verticalDir;
			if (down != null)
			{
				rr = (int)(255.0f * down.color.X);
				rg = (int)(255.0f * down.color.Y);
				rb = (int)(255.0f * down.color.Z);
				endPos = down.pos;
				endDir = -down.verticalDir;
			}
			else
			{
				rr = thisR;
				rg = thisG;
				rb = thisB;
				endPos = pos;
				endDir = -verticalDir;
			}
			
			dir = endPos - startPos;
			dist = dir.Length();

			maxDev = dist * step;

			renderPoints[12] = endPos;
			renderColors[12] = new Color(rr, rg, rb);

			renderPoints[11] = endPos + maxDev * endDir;
			renderColors[11] = new Color((8 * rr + 2 * thisR) / 10, (8 * rg + 2 * thisG) / 10, (8 * rg + 2 * thisG) / 10);

			renderPoints[7] = startPos + maxDev * startDir;
			renderColors[7] = new Color((2 * rr + 8 * thisR) / 10, (2 * rg + 8 * thisG) / 10, (2 * rg + 8 * thisG) / 10);

			dir = renderPoints[7] - renderPoints[11];
			dir.Normalize();

			endDir += dir;
			endDir.Normalize();
			startDir -= dir;
			startDir.Normalize();

			renderPoints[10] = renderPoints[11] + maxDev * endDir;
			renderColors[10] = new Color((6 * rr + 4 * thisR) / 10, (6 * rg + 4 * thisG) / 10, (6 * rg + 4 * thisG) / 10);

			renderPoints[8] = renderPoints[7] + maxDev * startDir;
			renderColors[8] = new Color((4 * rr + 6 * thisR) / 10, (4 * rg + 6 * thisG) / 10, (4 * rg + 6 * thisG) / 10);

			renderPoints[9] = 0.5f * (renderPoints[8] +	renderPoints[10]);
			renderColors[9] = new Color((rr + thisR) / 2, (rg + thisG) / 2, (rb + thisB) / 2);
		}

		/// <summary>
		/// Horizontal neighbours are measured against StandardDistX and vertical ones against
		/// StandardDistY; absent neighbours add nothing.
		/// </summary>
		Vector3 CalculateInfluenceForce()
		{
			Vector3 result = new Vector3(0, 0, 0);
			
			if (left != null)
				result += CalculateInfluenceForceForNode(left, matrix.StandardDistX);
			if (right != null)
				result += CalculateInfluenceForceForNode(right, matrix.StandardDistX);
			if (up != null)
				result += CalculateInfluenceForceForNode(up, matrix.StandardDistY);
			if (down != null)
				result += CalculateInfluenceForceForNode(down, matrix.StandardDistY);

			return result;
		}

		/// <summary>
		/// Linear spring toward the standard spacing: the force along the direction to the
		/// neighbour is (dist / standardDist - 1) times NodesInfluencePropForce. Example:
		/// standardDist 10 and distance 15 give 0.5, a pull toward the neighbour; distance 5 gives
		/// -0.5, a push away; distance 10 gives none.
		/// </summary>
		Vector3 CalculateInfluenceForceForNode(MatrixNode node, float standardDist)
		{
			Vector3 dir = node.pos - pos;
			float dist = dir.Length();
			// Coincident nodes have no direction, so they contribute nothing instead of dividing
			// by zero.
			if (dist < 0.001f)
				return Vector3.Zero;

			// Normalize dir
			dir /= dist;

			// Calculamos como de dividimos hasta la distancia standar
			float periods = (dist / standardDist) - 1;

			// Caso lineal
			float force = periods * matrix.Descriptor.NodesInfluencePropForce;
			Vector3 neoForce = force * dir;

			return neoForce;
		}
	}
}
