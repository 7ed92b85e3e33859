/*
 * Simulates and draws a tentacle as a chain of bones hanging off a character part.
 * CharacterTentacle builds the chain with a fixed root. Each frame it drags an IK goal by its
 * velocity and moves every bone toward that goal while holding each bone at its built length from
 * its parent. Each bone then derives a travel direction and a sideways direction, which are
 * written into one shared vertex array, either as a strip through spline points or as one quad per
 * bone, with the last four vertices kept for an end sprite.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using SyrovioSetupInfo;
using Shared.ResourceManagement;
using Shared.Graphics;

namespace Graphics
{
	/// <summary>
	/// One joint of the chain: localTransform is relative to parent, and the length of its
	/// translation is the rest length that every move restores, while next is the child used for
	/// shaping and orientation.
	/// </summary>
	public class CharacterTentacleBone : IBone
	{
    	/// <summary>
    	/// Each spline point becomes a left and a right vertex, so in spline mode a bone owns 10
    	/// vertices.
    	/// </summary>
    	public const int NumSplineDivisionsPerBone = 5;
		
    	private IBone parent;
    	private CharacterTentacleBone next;
    	
    	private Matrix localTransform;
    	private bool isFixed;
    	private float damping;		
    	
    	private Matrix worldTrans;
    	private Vector3 velocity;
    	private float width;
    	
    	private Vector3 dir;
		private Vector3 right;
		
		private Vector3[] interpolatedPoints;
		
		public CharacterTentacleBone( IBone parent, Matrix localTransform, bool isFixed, float width)
		{
			this.parent = parent;
			this.localTransform = localTransform;
			this.isFixed = isFixed;
			this.width = width;
			
			next = null;
			velocity = new Vector3(0, 0, 0);
			damping = 0;
			
			// Local first, then parent, here, as Update and UpdateIK use local times parent.
			// Callers rely on this order.
			worldTrans = localTransform * parent.Transform;
			right = worldTrans.Up;
			
			interpolatedPoints = new Vector3[NumSplineDivisionsPerBone];
			for (int i=0; i<NumSplineDivisionsPerBone; i++)
			{
				interpolatedPoints[i] = Pos;
			}
		}
		
		public virtual Matrix LocalTransform { get { return localTransform; } }
		public virtual Matrix Transform { get { return worldTrans; } }
		public virtual Vector3 Pos { get { return worldTrans.Translation; } }
		public virtual Vector3 Vel { get { return velocity; } }
		
		public IBone Parent { get { return parent; } }
		public CharacterTentacleBone Next { get { return next; } set { next = value; } }
		public float Damping { get { return damping; } set { damping = MathHelper.Clamp(value, 0, 1); } }
		
		
		
		public void UnloadResources()
		{
			parent = null;
			next = null;
		}
		
		/// <summary>
		/// Moves a free bone by its damped velocity, pulls it back to its rest length from the
		/// parent, then rebuilds the world matrix from the parent. deltaTime must be non-zero
		/// because the new velocity is the displacement divided by it.
		/// </summary>
		public void Update( float deltaTime )
		{
			Vector3 oldPos = Pos;
			
			if (!isFixed)
			{
				float idealBoneLength = localTransform.Translation.Length();
				worldTrans.Translation += deltaTime * (1.0f - damping) * velocity;
				AdjustToDistance(idealBoneLength);
			}
			
			worldTrans = this.localTransform * parent.Transform;
			velocity = (1.0f/deltaTime) * (Pos - oldPos);
			
			UpdateRightDir();
		}
		
		public void DebugRender( DrawHelper drawer )
		{
			drawer.DrawCircle(Pos, Vector3.UnitZ, width, 8, Color.White);
			if (!isFixed)
			{
				drawer.DrawLine(Pos, parent.Pos, Color.White);
			}
		}
		
		public void UpdateIK( Vector3 ikGoal, Vector3 childrenOffset, float deltaTime )
		{
			Vector3 oldPos = Pos;
			
			if (!isFixed)
			{
				float idealBoneLength = localTransform.Translation.Length();
				// The bone goes where it would sit if the chain kept its shape and its tip landed
				// on ikGoal; childrenOffset is the tip's position minus this bone's.
				worldTrans.Translation = ikGoal - childrenOffset;
				AdjustToDistance(idealBoneLength);
			}
			
			worldTrans = this.localTransform * parent.Transform;
			velocity = (1.0f/deltaTime) * (Pos - oldPos);
			
			UpdateRightDir();
		}
		
		/// <summary>
		/// Re-expresses the moved world matrix in the parent's frame, then scales the local
		/// translation back to idealDist, so only the direction from the parent changes. With an
		/// ideal of 10 and a new local distance of 20, delta is 0.5 and the translation is halved
		/// to length 10.
		/// </summary>
		private void AdjustToDistance( float idealDist )
		{
			Matrix invParentTrans = Matrix.Invert(parent.Transform);
			localTransform = worldTrans * invParentTrans;
			
			float newDist = localTransform.Translation.Length();
			float delta = idealDist / newDist;
			localTransform.Translation *= delta;
		}
		
		/// <summary>
		/// Free bones point along the sum of the parent-to-bone and bone-to-child directions, or
		/// along the parent direction alone at the tip, and right is that direction crossed with Z,
		/// so it stays in the XY plane. The fixed root needs a next bone. It keeps its matrix Up
		/// and flips it when it faces away from the child's right, as the child last computed it,
		/// so the strip does not twist at the root.
		/// </summary>
		private void UpdateRightDir()
		{
			if ( !isFixed )
			{
				Vector3 dirToParent = Pos - parent.Pos;
				Vector3 dirToChild;
				if ( next != null )
				{
					dirToChild = next.Pos - Pos;
				}
				else
				{
					dirToChild = dirToParent;
				}
				
				dir = dirToChild + dirToParent;
				dir.Normalize();

				right = Vector3.Cross(dir, Vector3.UnitZ);
				right.Normalize();
			}
			else
			{
				dir = next.Pos - Pos;
				dir.Normalize();
				
				right = worldTrans.Up;
				if (Vector3.Dot(right, next.right) < 0)
				{
					right = -right;
				}
			}
		}

		public void UpdateVerticesSpline( VertexPositionColorTexture[] vertices, int offset )
		{
			UpdateInterpolatedPoints();

			Vector3 nextRight = right;
			if (next != null)
			{
				nextRight = next.right;
			}

			for ( int i=0; i<NumSplineDivisionsPerBone; i++ )
			{
				// t runs 0, 0.2, 0.4, 0.6 and 0.8, so the sideways direction blends from this
				// bone's right toward the next bone's: at i=2 it is 0.6*right + 0.4*nextRight.
				float t = NumSplineDivisionsPerBone <= 1 ? 0 : (float) i / NumSplineDivisionsPerBone;
				Vector3 rightDir = (1.0f - t) * right + t * nextRight;

				vertices[offset + 2*i].Position = interpolatedPoints[i] - 0.5f * width * rightDir;
				vertices[offset + 2*i + 1].Position = interpolatedPoints[i] + 0.5f * width * rightDir;
			}
		}
		
		/// <summary>
		/// With five points per bone, the loop fills slots 1 and 4, then 2 and 3, stepping inward
		/// from both ends by distance/5.5 (2 units for bones 11 apart). Slot 0 is this bone, and
		/// next.Pos itself is left to the next bone's slot 0.
		/// </summary>
		private void UpdateInterpolatedPoints()
		{
			Vector3 a = Pos;
			if (next != null)
			{
				Vector3 b = next.Pos;
				Vector3 t2 = next.dir;
				Vector3 t1 = dir;
				
				interpolatedPoints[0] = a;

				int numDivisions = NumSplineDivisionsPerBone - 3;
				float divisionFactor = 1.0f / (NumSplineDivisionsPerBone + 0.5f);
				
				float dist = Vector3.Distance(a, b);

				float maxMag = divisionFactor * dist;

				for ( int i=0; i < numDivisions; i++ )
				{
					a += maxMag * t1;
					b -= maxMag * t2;

					interpolatedPoints[1 + i] = a;
					interpolatedPoints[(NumSplineDivisionsPerBone - 1) - i] = b;

					Vector3 middle = b - a;
					middle.Normalize();
					// Both tangents are turned halfway toward the line joining the current ends,
					// so the points curve from each bone's direction into the gap between them.
					t1 = 0.5f * (t1 + middle);
					t2 = 0.5f * (t2 + middle);

					t1.Normalize();
					t2.Normalize();
				}
			}
			else
			{
				// this is for the last bone
				for (int i = 0; i < NumSplineDivisionsPerBone; i++)
				{
					interpolatedPoints[i] = a;
				}
			}
		}
		
		public void UpdateVerticesSprite( VertexPositionColorTexture[] vertices, int offset )
		{
			Vector3 pos = this.Pos;
			Vector3 rightDir = this.right;
			// The root's stored right is its matrix Up, so the sprite recomputes it from dir to
			// stay perpendicular to the direction toward the next bone.
			if (this.isFixed)
			{
				rightDir = Vector3.Cross(this.dir, Vector3.UnitZ);
			}
			
			// The quad is centred on the bone and reaches width in each direction along right and
			// along dir; texture U follows right and V follows dir.
			vertices[offset    ].Position = pos - width*rightDir - width*dir;
			vertices[offset + 1].Position = pos - width*rightDir + width*dir;
			vertices[offset + 2].Position = pos + width*rightDir - width*dir;
			vertices[offset + 3].Position = pos + width*rightDir + width*dir;
			
			vertices[offset    ].TextureCoordinate = new Vector2(0, 0);
			vertices[offset + 1].TextureCoordinate = new Vector2(0, 1);
			vertices[offset + 2].TextureCoordinate = new Vector2(1, 0);
			vertices[offset + 3].TextureCoordinate = new Vector2(1, 1);
		}
		
		public void UpdateVerticesSprite( VertexPositionColorTexture[] vertices, int offset, Vector2 size )
		{
			Vector3 pos = this.Pos;
			Vector3 rightDir = this.right;
			if (this.isFixed)
			{
				rightDir = Vector3.Cross(this.dir, Vector3.UnitZ);
			}
			
			vertices[offset    ].Position = pos - size.Y*rightDir - size.X*dir;
			vertices[offset + 1].Position = pos - size.Y*rightDir + size.X*dir;
			vertices[offset + 2].Position = pos + size.Y*rightDir - size.X*dir;
			vertices[offset + 3].Position = pos + size.Y*rightDir + size.X*dir;
			
			vertices[offset    ].TextureCoordinate = new Vector2(0, 0);
			vertices[offset + 1].TextureCoordinate = new Vector2(0, 1);
			vertices[offset + 2].TextureCoordinate = new Vector2(1, 0);
			vertices[offset + 3].TextureCoordinate = new Vector2(1, 1);
		}
	}
	
	public class CharacterTentacle
	{
		public SyrovioSetupInfo.CharacterTentacleDesc Desc { get { return desc; } }
		public IBone Parent { get { return parent; } }
		public CharacterTentacleBone[] Bones { get { return bones; } }
		public Color TintColor { get; set; }
		
		private SyrovioSetupInfo.CharacterTentacleDesc desc;
		private GraphicsDevice graphics;
		private IBone parent;
		private CharacterTentacleBone[] bones;
		
		private bool renderAsSpline;
		private VertexPositionColorTexture[] vertices;
		private short[] indices;
		private Texture2D texture;
		private Texture2D lastBoneTexture;
		
		/// <summary>
		/// The goal the tip is pulled toward starts at the tip's position; ikVel changes only when
		/// Update snaps the goal to the tip.
		/// </summary>
		private Vector3 ikPos;
		private Vector3 ikVel = new Vector3(0, 0, 0);
		
		public CharacterTentacle( SyrovioSetupInfo.CharacterTentacleDesc desc, CharacterPart parent
			, GraphicsDevice graphics
			, ContentManager content
			, MegaTexture megaTexture )
		{
			this.desc = desc;
			this.parent = parent;
			this.graphics = graphics;
			
			bones= new CharacterTentacleBone[desc.NumBones];
			
			// The root sits at LocalPosition in the parent's frame with its X axis along
			// InitialDirection, so later bones, which are offset along local X, first extend in
			// that direction.
			Matrix m = Matrix.CreateTranslation(desc.LocalPosition);
			m.Right = desc.InitialDirection;
			m.Up = Vector3.Cross(m.Right, Vector3.UnitZ);
			
			bones[0] = new CharacterTentacleBone( parent, m, true, desc.InitialWidth );
			for (int i = 1; i < desc.NumBones; i++)
			{
				// Width falls linearly from InitialWidth at the root to FinalWidth at the tip:
				// with 5 bones, bone 2 has percent 0.5 and takes the average of the two.
				float percent = ((float)i)/((float)(desc.NumBones-1));
				float boneWidth = (1.0f - percent) * desc.InitialWidth + percent * desc.FinalWidth;
				float distance;
				if (desc.UseConstantDistance)
				{
					distance = desc.BoneDistance;
				}
				else
				{
					distance = boneWidth + desc.BoneDistance;
				}
				
				m = Matrix.CreateTranslation(new Vector3(distance, 0, 0));
				
				bones[i] = new CharacterTentacleBone( bones[i-1], m, false, boneWidth );
				
				// Damping grows toward the tip as MaxTentacleVelDamping * i/NumBones; with 5
				// bones, bone 4 gets 0.8 of it, and the setter caps the result at 1.
				bones[i].Damping = desc.MaxTentacleVelDamping * (((float) i) / desc.NumBones);
				
				bones[i-1].Next = bones[i];
			}
			
			ikPos = bones[desc.NumBones - 1].Pos;
			
			// CreateVertices must run before CreateIndices, which reads the renderAsSpline and
			// vertices.Length values it sets.
			LoadTextures( desc.Texture, desc.LastBoneTexture, content, megaTexture );
			
			// create vertices
			CreateVertices();
			
			// create indices
			CreateIndices();
		}

		private void CreateVertices()
		{
			renderAsSpline = desc.RenderAsSpline;
			
			int verticesPerBone = 0;
			int numSplineDivisions = 1;
			
			if (renderAsSpline)
			{
				numSplineDivisions = 2 * CharacterTentacleBone.NumSplineDivisionsPerBone;
			}
			else
			{
				numSplineDivisions = 4;                   // don't use splines, and use 4 vertices (quads) per bone
			}
			
			// Spline mode gives 10 vertices per bone and sprite mode 4, plus 4 at the end for the
			// last-bone sprite: 5 bones in spline mode make 54 vertices.
			verticesPerBone = numSplineDivisions * bones.Length;
			
			verticesPerBone += 4; // last one is fixed
			
			this.vertices = new VertexPositionColorTexture[verticesPerBone];
			
			for ( int i=0; i<bones.Length; i++ )
			{
				for ( int j=0; j < numSplineDivisions; j++ )
				{
					// V advances by one step per left/right pair over the whole tentacle: with 5
					// bones in spline mode, i=1 and j=3 give 13/2 = 6 and 6/25 = 0.24. Sprite mode
					// overwrites these coordinates when it draws.
					float texCoordY = (int) ((numSplineDivisions * i + j) / 2) / (float) (bones.Length * CharacterTentacleBone.NumSplineDivisionsPerBone);
					float texCoordX = (j % 2); // create texture coordinates: 0 or 1
					
					vertices[numSplineDivisions * i + j] = new VertexPositionColorTexture(bones[i].Pos, Color.White, new Vector2(texCoordX, texCoordY));
				}
			}
			
			int lastIdx = vertices.Length - 4;
			vertices[lastIdx    ] = new VertexPositionColorTexture(bones[bones.Length-1].Pos, Color.White, new Vector2(0.0f, 0.0f));
			vertices[lastIdx + 1] = new VertexPositionColorTexture(bones[bones.Length-1].Pos, Color.White, new Vector2(1.0f, 0.0f));
			vertices[lastIdx + 2] = new VertexPositionColorTexture(bones[bones.Length-1].Pos, Color.White, new Vector2(0.0f, 1.0f));
			vertices[lastIdx + 3] = new VertexPositionColorTexture(bones[bones.Length-1].Pos, Color.White, new Vector2(1.0f, 1.0f));
		}
		
		private void CreateIndices()
		{
			int numSplineDivisions = 1;

			if (renderAsSpline)
			{
				numSplineDivisions = CharacterTentacleBone.NumSplineDivisionsPerBone;
			}
			else
			{
				numSplineDivisions = 1;                   // don't use splines, and use 4 vertices (quads) per bone
			}
			
			
			// Six indices, two triangles, go to each spline division or each bone quad, plus six
			// for the end sprite. Indices are shorts, so vertex numbers must stay below 32768.
			int indicesPerBone = 6 * numSplineDivisions;
			
			int numIndices = indicesPerBone * bones.Length;
			
			numIndices += 6; // last one is fixed
			
			this.indices = new short[numIndices];
			
			for ( int i=0; i<bones.Length; i++ )
			{
				if (renderAsSpline)
				{
					for ( int j=0; j < numSplineDivisions; j++ )
					{
						// Division offset joins the vertex pair bias, bias+1 to the following pair
						// bias+2, bias+3, so neighbouring divisions share a pair and form one
						// continuous strip.
						int offset = i * CharacterTentacleBone.NumSplineDivisionsPerBone + j;
						int bias = 2 * offset;

						indices[6 * offset + 0] = (short) (bias + 0);
						indices[6 * offset + 1] = (short) (bias + 1);
						indices[6 * offset + 2] = (short) (bias + 2);
						indices[6 * offset + 3] = (short) (bias + 1);
						indices[6 * offset + 4] = (short) (bias + 2);
						indices[6 * offset + 5] = (short) (bias + 3);
						
					}
				}
				else
				{
					int offset = 4*i;
					
					indices[indicesPerBone * i + 0] = (short) (offset + 0);
					indices[indicesPerBone * i + 1] = (short) (offset + 1);
					indices[indicesPerBone * i + 2] = (short) (offset + 2);
					indices[indicesPerBone * i + 3] = (short) (offset + 2);
					indices[indicesPerBone * i + 4] = (short) (offset + 1);
					indices[indicesPerBone * i + 5] = (short) (offset + 3);
				}
			}
			
			indices[numIndices-6] = (short) (this.vertices.Length - 4);
			indices[numIndices-5] = (short) (this.vertices.Length - 3);
			indices[numIndices-4] = (short) (this.vertices.Length - 2);
			indices[numIndices-3] = (short) (this.vertices.Length - 2);
			indices[numIndices-2] = (short) (this.vertices.Length - 3);
			indices[numIndices-1] = (short) (this.vertices.Length - 1);
		}
		
		private void LoadTextures( string filename, string lastBoneFilename, ContentManager content, MegaTexture megaTexture )
		{
			filename = GraphicsSettings.GraphicsDetailCharacterPrefix + filename;
			if (!string.IsNullOrEmpty(lastBoneFilename))
			{
				lastBoneFilename = GraphicsSettings.GraphicsDetailCharacterPrefix + lastBoneFilename;
			}
			
			texture = null;
			lastBoneTexture = null;
			// Names are looked up in the texture manager first; content loading of both textures
			// is tried only when the main texture was not found there.
			if (TexturesManager.Instance != null)
			{
				texture = TexturesManager.Instance[filename];
				lastBoneTexture = TexturesManager.Instance[lastBoneFilename];
			}
  			if (texture == null)
  			{
				try
				{
					texture = content.Load<Texture2D>(filename);
				}
				catch (Exception)
				{
					// couldn't find the texture, use a default one instead
					Color[] pixels = new Color[16 * 16];
					for (int i = 0; i < pixels.Length; ++i)
					{
						pixels[i] = Color.White;
					}
					texture = new Texture2D(graphics, 16, 16, false, SurfaceFormat.Color);
					texture.SetData(pixels);
				}
								
				try
				{
					if (!string.IsNullOrEmpty(lastBoneFilename))
					{
						lastBoneTexture = content.Load<Texture2D>(lastBoneFilename);
					}
				}
				catch (Exception)
				{
					// if we don't find a last bone texture, don't do anything
				}
  			}
			
			// Both textures go into the shared mega texture for the batch. A null lastBoneTexture
			// makes RenderLastBoneSprite draw nothing.
			megaTexture.AddTexture(texture);
			if (lastBoneTexture != null)
			{
				megaTexture.AddTexture(lastBoneTexture);
			}
		}
		
		public void UnloadResources()
		{
			foreach(var bone in bones)
			{
				bone.UnloadResources();
			}
			
			bones = null;
			
			parent = null;
			
			desc = null;
			
			graphics = null;
		}

		public void Update( float deltaTime )
		{
			// A near-zero step is skipped because each bone's velocity divides by deltaTime.
			if (deltaTime < 0.00001f)
			{
				return;
			}
			
			Vector3 oldPos = ikPos;

			ikPos += (ikVel * desc.MaxTentacleVelDamping) * deltaTime;
			
			Vector3[] childrenOffset = new Vector3[bones.Length];
			// The first pass runs from tip to root. The tip's offset is zero, so it lands on the
			// goal, and each bone moves to the goal minus its offset from the tip while its parent
			// still holds last frame's matrix.
			for (int i=bones.Length-1; i>=0; i--)
			{
				childrenOffset[i] = (bones[bones.Length - 1].Pos - bones[i].Pos);
				bones[i].UpdateIK( ikPos, childrenOffset[i], deltaTime);
			}
			// The second pass runs from root to tip with the same offsets, so each bone is rebuilt
			// from a parent already moved this frame. It also leaves Vel holding only this pass's
			// movement.
			for (int i = 0; i < bones.Length; ++i)
			{
				bones[i].UpdateIK(ikPos, childrenOffset[i], deltaTime);
			}

			// A squared distance above 4 means the tip ended more than 2 units from the goal. If
			// the snapped goal lands 10 units from where it began the frame, with deltaTime 0.5
			// and ikVel zero, ikVel becomes 0.5*20 = 10 units per second.
			if (Vector3.DistanceSquared(ikPos, bones[bones.Length-1].Pos) > 4.0f)
			{
				// if the goal position was too far away, we force the update (the only 
				// valid solution is to move the goal all the way there)
				
				ikPos = bones[bones.Length-1].Pos;

				// since we move the ikPos, we have to change ikVel to account for this movement
				ikVel = 0.5f * ((ikPos - oldPos) * (1.0f/deltaTime)) + 0.5f * ikVel;
			}
		}
		
		public void Render( MegaTextureBatch batch )
		{
			Render(batch, Matrix.Identity, new Vector3(1,1,1));
		}

		public void Render( MegaTextureBatch batch, Matrix transform, Vector3 mask )
		{
			batch.World = transform;
			batch.Texture = texture;
			
			// Tint alpha is dropped and mask scales each channel, so a mask of (1,0,0) keeps only
			// red.
			Vector3 color = TintColor.ToVector3();
			color.X *= mask.X;
			color.Y *= mask.Y;
			color.Z *= mask.Z;
			batch.DiffuseColor = color;
			
			if (renderAsSpline)
			{
				RenderSpline(batch);
			}
			else
			{
				RenderBoneSprites(batch);
			}
			
			RenderLastBoneSprite(batch);
		}
		
		public void DebugRender( DrawHelper drawer )
		{
			foreach(var bone in bones)
			{
				bone.DebugRender(drawer);
			}
			
			drawer.DrawCircle(ikPos, Vector3.UnitZ, 10, 8, Color.Green);
			
			if (ikVel.LengthSquared() > 0.0001f)
			{
				drawer.DrawArrow(ikPos, ikPos + 0.2f * ikVel, Color.LightGreen, 0.2f);
			}
		}

		private void RenderSpline( MegaTextureBatch batch )
		{
			for ( int i=0; i<bones.Length; i++ )
			{
				bones[i].UpdateVerticesSpline(vertices, 2 * CharacterTentacleBone.NumSplineDivisionsPerBone * i);
			}
			// The count is two triangles per division over every division of all bones but the
			// last, plus one more: with 4 bones that is 16 divisions and 32 triangles.
			batch.DrawIndexedListTriangles( vertices, 0, vertices.Length, indices, 0, (CharacterTentacleBone.NumSplineDivisionsPerBone * (bones.Length-1) + 1) * 2);
		}
		
		private void RenderBoneSprites( MegaTextureBatch batch )
		{
			for ( int i=0; i<bones.Length; i++ )
			{
				bones[i].UpdateVerticesSprite(vertices, 4 * i);
				batch.DrawIndexedListTriangles( vertices, 4 * i, 4, indices, 6 * i, 2);
			}
		}
		
		private void RenderLastBoneSprite( MegaTextureBatch batch )
		{
			if (lastBoneTexture == null)
				return;
			
			batch.Texture = lastBoneTexture;
			bones[bones.Length-1].UpdateVerticesSprite(vertices, vertices.Length - 4, desc.LastBoneSpriteSize);
			batch.DrawIndexedListTriangles( vertices, vertices.Length - 4, 4, indices, indices.Length - 6, 2);
		}
	}
}
