/*
 * Drives a group of fish as one background enemy: the bank keeps one target, and each fish steers
 * toward that target shifted by its own random slot offset. Fish 0 sits at offset zero and acts as
 * leader; after every Update the bank's position is copied from it, so target distance checks are
 * measured from the leader. When the leader nears the target, a new target is chosen and handed to
 * every fish in the frame of the new heading. Render packs all fish into one vertex array and
 * draws it with a single textured BasicEffect call.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using Shared;
using Shared.Utils;
using Shared.Particles;
using Shared.ResourceManagement;
using Shared.Graphics;
using Graphics;

namespace Logic.Enemies
{
	public class BackgroundFishBank : BackgroundMonster
	{
		private Vector2 fishSize;
		private BackgroundFish[] fishes;
		private VertexPositionColorTexture[] vertices;
		private BasicEffect effect;
		private Texture2D texture;

		/// <summary>
		/// Overwritten from setup data by CreateFishes.
		/// </summary>
		private float distBetweenFishes = 10;

		public BackgroundFishBank( EnemiesManager manager,
				SyrovioSetupInfo.EnemyInstance setupInfo )
			: base( manager, setupInfo )
		{
			// Reset is virtual and the base constructor already calls it, so the fish array is
			// built there and built again here.
			Reset( setupInfo.InitialPos, setupInfo.InitialDir );
			AsyncUpdate( 0 );

			// Fish take their size and texture from the character's first part, falling back to 10
			// by 10 and a blank texture when there is none.
			if ( character != null && character.Parts.Length > 0 )
				fishSize = character.Parts[ 0 ].Size;
			else
				fishSize = new Vector2( 10, 10 );

			if ( character.Parts.Length > 0 )
				texture = character.Parts[ 0 ].Texture;
			else
				texture = BlankTexture.CreateBlankTexture( manager.Graphics );

			System.Diagnostics.Debug.Assert( texture != null );

			effect = new BasicEffect( manager.Graphics );
			effect.VertexColorEnabled = false;
			effect.TextureEnabled = true;
			effect.Texture = texture;
		}

		public Vector2 FishSize
		{
			get { return fishSize; }
		}

		protected void CreateFishes( Vector2 pos, Vector2 dir )
		{
			distBetweenFishes = setupInfo.BackgroundFishDistBetweenFishes;
			fishes = new BackgroundFish[ setupInfo.BackgroundFishBankNumFishes ];
			for ( int i = 0; i < fishes.Length; ++i )
				fishes[ i ] = new BackgroundFish( this, pos, Vector2.Zero, dir );

			// Six vertices per fish, matching GenerateFishVertices; the colour is white so that
			// vertex colour leaves the effect's diffuse tint unchanged.
			vertices = new VertexPositionColorTexture[ 6 * fishes.Length ];
			for ( int i = 0; i < vertices.Length; ++i )
			{
				vertices[ i ] = new VertexPositionColorTexture();
				vertices[ i ].Color = Color.White;
			}
		}

		public override void UnloadContent()
		{
			if ( effect != null )
				effect.Dispose();
			effect = null;
			fishes = null;
			vertices = null;
			texture = null;

			base.UnloadContent();
		}

		public override void Reset( Vector2 pos, Vector2 dir )
		{
			CreateFishes( pos, dir );
			base.Reset( pos, dir );

			// Fish 0 is the leader at zero offset, so its target is the bank target itself,
			// whatever the length of dir.
			fishes[ 0 ].Reset( pos, Vector2.Zero, dir );
			fishes[ 0 ].SetBankTarget( this.target, dir );

			// Half-width of the square of random offsets: with a spacing of 10 this is 2 *
			// sqrt(10) * 10, about 63.2, so followers land anywhere within ±63.2 on both axes.
			float dist = 2 * (float)Math.Sqrt( distBetweenFishes ) * distBetweenFishes;
			float dist2 = dist;

			if ( dir.LengthSquared() < 0.0001f )
				dir = new Vector2( 1, 1 );
			dir.Normalize();

			for ( int i = 1; i < fishes.Length; ++i )
			{
				float x = dist * ( 2 * (float)rand.NextDouble() - 1 );
				float y = dist2 * ( 2 * (float)rand.NextDouble() - 1 );

				fishes[ i ].Reset( pos, new Vector2( x, y ), dir );
				fishes[ i ].SetBankTarget( this.target, dir );
			}
		}

		public override void Update( float deltaTime )
		{
			System.Diagnostics.Debug.Assert( !float.IsNaN( pos.X ) && !float.IsNaN( pos.Y ), "Wrong position: " + pos + "!" );

			Vector2 distV = target - pos;
			float distSq = distV.LengthSquared();
			// Measures from the leader, since pos is copied from fish 0 below; the base steering
			// is not run here.
			if ( distSq < DistToTargetToRecalcSq )
				RecalcTargetForFishes();

			for ( int i = 0; i < fishes.Length; ++i )
				fishes[ i ].Update( deltaTime );

			pos = fishes[ 0 ].Pos;
		}

		public override void Render( float deltaTime )
		{
			if ( Dead )
				return;

			// Generate vertices
			for ( int i = 0; i < fishes.Length; ++i )
				fishes[ i ].GenerateFishVertices( vertices, 6 * i );

			GraphicsDevice device = manager.Graphics;
			BaseCamera camera = manager.Camera;

			// These states are saved and put back after drawing.
			BlendState backupBlend = device.BlendState;
			RasterizerState backupRasterizer = device.RasterizerState;
			DepthStencilState backupDepthStencil = device.DepthStencilState;
			device.BlendState = BlendState.Additive;
			// The two triangles of each quad are wound in opposite directions, so culling is
			// turned off to keep both; depth testing is off, and colours add up where fish
			// overlap.
			device.RasterizerState = RasterizerState.CullNone;
			device.DepthStencilState = DepthStencilState.None;

            effect.TextureEnabled = true;
            effect.VertexColorEnabled = true;
			effect.Texture = texture;
			effect.DiffuseColor = character.Tint.ToVector3();
			camera.SetBasicEffect( effect );
            // Vertices are already in world coordinates, so the world matrix is identity.
            effect.World = Matrix.Identity;
            effect.CurrentTechnique.Passes[ 0 ].Apply();
			// Two triangles per fish.
			device.DrawUserPrimitives( PrimitiveType.TriangleList, vertices, 0, 2 * fishes.Length );

			device.BlendState = backupBlend;
			device.RasterizerState = backupRasterizer;
			device.DepthStencilState = backupDepthStencil;
		}

		public override void DebugRender()
		{
			if ( Dead )
				return;

			DrawHelper dh = manager.Drawer;
			foreach ( BackgroundFish fish in fishes )
				fish.DebugRender( dh );
		}

		public void AddTinyActorsToPond( Pond pond )
		{
			// Each fish is registered as a separate tiny actor of the pond.
			foreach ( BackgroundFish fish in fishes )
				pond.AddTinyActor( fish );
		}

		protected void RecalcTargetForFishes()
		{
			RecalcTarget();

			// New heading runs from the leader toward the new target, and fish slots are laid out
			// around it.
			dir = target - pos;
			dir.Normalize();
			foreach ( BackgroundFish fish in fishes )
				fish.SetBankTarget( target, dir );
		}
	}
}
