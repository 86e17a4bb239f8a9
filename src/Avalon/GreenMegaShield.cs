/*
 * Runs a timed special shield at the spot where the player stood when initialise ran. While active
 * and the main game runs, each Update counts existTime down and emits a rising particle. Each time
 * the player's defRecoveryTime expires, it restores reduced maximum and current health. When
 * existTime runs out, it clears the player's usingSpecial and defShieldOn flags and deactivates
 * itself. Nothing in this class sets active to true or gives existTime a value, so whoever starts
 * the shield must set both. When the main game is inactive, a playing cue is paused.
 */
namespace Avalon
{
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Graphics;
	using System;
	using System.Xml.Serialization;

	// Files needed for using xml... (serialization)

	public class GreenMegaShield : GameObjectBase
	{
		public string name;
		public float existTime;
		public bool active;
		public float defShieldCollideDist;
		public float defShieldHealthAmt;

		public Cue cue;
		public ParticleSystem defenseShieldSpecialParticles;



		public GreenMegaShield(Microsoft.Xna.Framework.Game game)
			: base(game)
		{
			initialise();
		}

		public GreenMegaShield(Microsoft.Xna.Framework.Game game, string name)
			: base(game)
		{
			initialise();
			// Assigned after initialise() because initialise resets name to an empty string, and
			// LoadContent loads the model by this name.
			this.name = name;
		}
		~GreenMegaShield() { }

		public override void initialise()
		{
			name = "";
			scale = Matrix.CreateScale(1000.0f, 1000.0f, 1000.0f);
			// Copies the player's X and Z at this moment, at ground height; nothing in this class
			// moves position afterwards, so Update's updateMatrix keeps the shield on this spot.
			position = new Vector3(Game1.pc.position.X, 0.0f, Game1.pc.position.Z);
			active = false;

			// initialising here since the original def shield class doesn't need -> less conflict, less unexpected crash
			if (defenseShieldSpecialParticles == null)
			{
				defenseShieldSpecialParticles = new KayDefenseShieldSpecialParticles(Game, Game.Content);
				defenseShieldSpecialParticles.Initialize();
				Game.Components.Add(defenseShieldSpecialParticles);
			}
			defShieldCollideDist = Game1.currGameConstantsSetting.DefShieldCollideDist;
			defShieldHealthAmt = Game1.currGameConstantsSetting.DefShieldHealthAmt;

			updateMatrix();
		}

		public void LoadContent()
		{
			mesh = Game.Content.Load<Model>(name);
		}

		public void updateMatrix()
		{
			scAndTrans = scale  * Matrix.CreateRotationY(orientAngle) * Matrix.CreateTranslation(position);
		}

		public override void Draw(GameTime gameTime, Matrix camWorld)
		{
			Game1.device.BlendState = BlendState.AlphaBlend;

			Matrix[] transforms = new Matrix[mesh.Bones.Count];
			mesh.CopyAbsoluteBoneTransformsTo(transforms);

			// for particle system, set the position
			if (defenseShieldSpecialParticles != null)
			{
				// The shield's translation is folded into the view matrix handed to the particle
				// system, so particle positions are offset by the shield's position.
				defenseShieldSpecialParticles.SetCamera(Matrix.CreateTranslation(position) * Game1.cam.view, Game1.cam.proj);
			}

            if (!isAnimatedMesh)
            {
                foreach (ModelMesh mesh in mesh.Meshes)
                {
                    foreach (BasicEffect effect in mesh.Effects)
                    {
                        effect.EnableDefaultLighting();
                        effect.PreferPerPixelLighting = true;

                        effect.World = transforms[mesh.ParentBone.Index] * scAndTrans;
                        effect.View = Game1.cam.view;
                        effect.Projection = Game1.cam.proj;
                    }
                    mesh.Draw();
                }
            }
            else
            {
                // bind position
                Matrix[] meshBind = animationPlayer.GetSkinTransforms();
                Matrix[] bindTranslation = new Matrix[meshBind.Length];
                for (int i = 0; i < meshBind.Length; i++)
                {
                    // Skin transforms are turned, moved to position and lifted 500 units; the
                    // uniform scale matrix is not applied on this path.
                    bindTranslation[i] = meshBind[i] *
                                                Matrix.CreateRotationY(orientAngle) *
                                                Matrix.CreateTranslation(position) *
                                                Matrix.CreateTranslation(new Vector3(0.0f, 500.0f, 0.0f));
                }

                foreach (ModelMesh mesh in mesh.Meshes)
                {
                    foreach (Effect effect in mesh.Effects)
                    {
                        ((SkinnedEffect)effect).SetBoneTransforms(bindTranslation);

                        ((SkinnedEffect)effect).View = Game1.cam.view;
                        ((SkinnedEffect)effect).Projection = Game1.cam.proj;
                    }

                    mesh.Draw();
                }
            }
		}

		public override void Update(GameTime gameTime)
		{
			if (Game1.mainGameActive)
			{
				if (active)
				{
					existTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;

					// for particle system, adding particle theory
					if (defenseShieldSpecialParticles != null)
					{
						// Emits one particle per update, on a 1600-unit circle raised 1000 units,
						// with an upward velocity of 1500.
						for (int i = 0; i < 1; ++i)
						{
							defenseShieldSpecialParticles.AddParticle(Game1.pc.RandomPointOnCircle(1600.0f, true) + Vector3.UnitY * 1000.0f, 
                                                                        Vector3.UnitY * 1500.0f);
						}
					}

					// Each time this timer reaches zero, both health values rise by twice
					// defRecoveryRate; for example, a rate of 5 adds 10. reducedMaxHealth is
					// capped at maxHealth first, so currHealth is then capped at the updated
					// ceiling. Afterwards the timer restarts from defRecoveryTimeInit.
					Game1.pc.defRecoveryTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;
					if (Game1.pc.defRecoveryTime <= 0.0f)
					{
						Game1.pc.reducedMaxHealth += Game1.pc.defRecoveryRate * 2.0f;
						if (Game1.pc.reducedMaxHealth >= Game1.pc.maxHealth)
							Game1.pc.reducedMaxHealth = Game1.pc.maxHealth;
						
						Game1.pc.currHealth += Game1.pc.defRecoveryRate * 2.0f;
						if (Game1.pc.currHealth >= Game1.pc.reducedMaxHealth)
							Game1.pc.currHealth = Game1.pc.reducedMaxHealth;
						else // not full health; play SFX
						{
							// The restore sound plays only when health is still below its ceiling
							// after healing.
							cue = AudioManager.GetCue("healthRestore");
							if (!cue.IsPlaying)
								cue.Play();
						}
						

						Game1.pc.defRecoveryTime = Game1.pc.defRecoveryTimeInit;
					}

					// update matrix position
					updateMatrix();

					// Checked after healing, so the final update still heals; the next Update
					// takes the inactive branch and hides the particles.
					if (existTime <= 0.0)
					{
						Game1.pc.usingSpecial = false;
						Game1.pc.defShieldOn = false;
						active = false;
					}

					if (isAnimatedMesh)
						animationPlayer.UpdateByKeyframe(gameTime.ElapsedGameTime, true, Matrix.Identity);
				}
				else // not active
				{
					if (defenseShieldSpecialParticles != null)
						defenseShieldSpecialParticles.toDraw = false;
				}
				base.Update(gameTime);
			} // / if active state is true
			else // active state is false..
			{
				// pause SFX
				if (cue != null)
					if (cue.IsPlaying)
						cue.Pause();
			}
		}
///////////////////////
		public void animationSetup()
		{
            // Requires a loaded skinned mesh with SkinningData in its Tag. Registers "BindPose" as
            // frames 1 to 88 and "Anim" as 89 to 1195, and starts on "Anim".
            if (isAnimatedMesh)
            {
                SkinnedModel.SkinningData skinningData = mesh.Tag as SkinnedModel.SkinningData;
                if (skinningData == null)
                    throw new InvalidOperationException
                        ("This model does not contain a SkinningData tag.");
                animationPlayer = new SkinnedModel.AnimationPlayer(skinningData);
                SkinnedModel.AnimationClip clip = skinningData.AnimationClips["Take 001"];
                animationPlayer.StartClip(clip);

                animationPlayer.actionClips.Add(new SkinnedModel.actionClip("BindPose", 1, 88));
                animationPlayer.actionClips.Add(new SkinnedModel.actionClip("Anim", 89, 1195));

                // initial state
                animationPlayer.SetActionClip("Anim");
            }
		}
	}
}
