/*
 * Keeps a fixed-size ring of point-sprite particles whose motion is computed by a cloned shader
 * from each particle's spawn position, velocity, random bytes and spawn time. LoadSettings must
 * run first: it clones the effect, sizes the array and the dynamic vertex buffer, and binds the
 * per-system shader constants. Emitters such as UpdateFire, UpdateGlow and UpdateFrame feed
 * AddParticle, which writes into the free region. Draw uploads the new region and draws the active
 * one. Update retires expired particles and frees them once enough Draw calls have passed for the
 * GPU to be done with them.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace BingoParty
{
    /// <summary>
    /// Indices into particles split the ring into four consecutive regions, in this order: active
    /// (firstActive up to firstNew, already uploaded), new (firstNew up to firstFree, not yet
    /// uploaded), free (firstFree up to firstRetired) and retired (firstRetired up to firstActive,
    /// waiting for the GPU). Every index only moves forward and wraps to zero at particles.Length.
    /// </summary>
    public class ParticleSystem : GameComponent, IFrameInterface, IFireInterface, IBingoInterface
    {
        // For generating random numbers.
        static Random random = new Random();

        // Settings class controls the appearance and animation of this particle system.
        ParticleSettings settings;
        /// <summary>
        /// Holds whatever LoadSettings was given; GetParticleType hands it back unchanged.
        /// </summary>
        ParticleType type;

        // For loading the effect and particle texture.
        Effect particleEffect;

        // Parameters control the effect animation.
        EffectParameter effectViewParameter;
        /// <summary>
        /// These handles are looked up by name in LoadParticleEffect, so SetCamera and Draw only
        /// work after LoadSettings has run.
        /// </summary>
        EffectParameter effectProjectionParameter;
        EffectParameter effectViewportHeightParameter;
        EffectParameter effectTimeParameter;

        // An array of particles, treated as a circular queue.
        ParticleVertex[] particles;

        // A vertex buffer holding our particles. This contains the same data as
        // the particles array, but copied across to where the GPU can access it.
        DynamicVertexBuffer vertexBuffer;

        // Vertex declaration describes the format of our GpuParticles structure.
        VertexDeclaration vertexDeclaration;

        // Index variables for our circular particle queue.
        int firstActiveParticle;
        /// <summary>
        /// If two adjacent indices are equal, the region between them is empty. For example,
        /// firstNewParticle == firstFreeParticle means nothing is waiting to be uploaded.
        /// </summary>
        int firstNewParticle;
        int firstFreeParticle;
        int firstRetiredParticle;

        // Shared value for how much time has passed since the particle system
        // was constructed. This is used to drive the animation mode shader effect.
        float currentTime;

        // Counts Draw calls; retired particles are stamped with it so that FreeRetiredParticles
        // can tell when the GPU is done with them.
        int drawCounter;
        /// <summary>
        /// The bytes per vertex. The four fields written in AddParticle (Vector3, Vector3, Color,
        /// float) add up to 12 + 12 + 4 + 4 = 32. This value is used as the vertex stream stride
        /// and for the byte offsets used when uploading.
        /// </summary>
        const int particleVertexSize = 32;
        
        // Store the current texture
        Texture2D texture;
        
        // Constructor.
        public ParticleSystem(Game game) : base(game)
        {
        }

        public ParticleType GetParticleType()
        {
            return type;
        }

        /// <summary>
        /// Loads the particle effect and sets up the particle system.
        /// </summary>
        public void LoadSettings(ParticleType type, Effect effect, ParticleSettings settings, Texture2D texture)
        {
            this.type = type;
            // Each system gets its own copy of the effect, so that the constants set below belong
            // to this system alone.
            particleEffect = effect.Clone(Game.GraphicsDevice);
            this.settings = settings;
            this.texture = texture;

            // ResetContent calls LoadParticleEffect, so particleEffect, settings and texture must
            // all be assigned before this line.
            ResetContent();
            LoadParticleEffect();
        }

        /// <summary>
        /// Throws away the particle data by allocating a new array of MaxParticles entries. The
        /// vertex buffer is also sized from the array: for example, 1000 particles take 32 × 1000 =
        /// 32000 bytes.
        /// </summary>
        protected void ResetContent()
        {
            // Allocate the particle array.
            particles = new ParticleVertex[settings.MaxParticles];

            LoadParticleEffect();

            // ParticleVertex.VertexElements supplies the declaration that tells the device how to
            // read the 32-byte layout.
            vertexDeclaration = new VertexDeclaration(Game.GraphicsDevice, ParticleVertex.VertexElements);

            // Create a dynamic vertex buffer.
            int vertexBufferSize = particleVertexSize * particles.Length;

            // WriteOnly plus Points marks the buffer as a write-only point-sprite source. It is
            // dynamic because it can lose its contents, which Draw detects through IsContentLost.
            vertexBuffer = new DynamicVertexBuffer(Game.GraphicsDevice,
                                                   vertexBufferSize,
                                                   BufferUsage.WriteOnly | BufferUsage.Points);
        }

        /// <summary>
        /// Helper for loading and initializing the particle effect.
        /// </summary>
        private void LoadParticleEffect()
        {
            // If we have several particle systems, the content manager will return
            // a single shared effect instance to them all. But we want to preconfigure
            // the effect with parameters that are specific to this particular
            // particle system. By cloning the effect, we prevent one particle system
            // from stomping over the parameter settings of another.

            EffectParameterCollection parameters = particleEffect.Parameters;

            // The view, projection, viewport height and time handles are cached because they are
            // set again every frame. The constants below are set only once here.
            effectViewParameter = parameters["View"];
            effectProjectionParameter = parameters["Projection"];
            effectViewportHeightParameter = parameters["ViewportHeight"];
            effectTimeParameter = parameters["CurrentTime"];

            // Set the values of parameters that do not change.
            parameters["Duration"].SetValue((float)settings.Duration.TotalSeconds);
            parameters["DurationRandomness"].SetValue(settings.DurationRandomness);
            parameters["Gravity"].SetValue(settings.Gravity);
            parameters["EndVelocity"].SetValue(settings.EndVelocity);
            parameters["MinColor"].SetValue(settings.MinColor.ToVector4());
            parameters["MaxColor"].SetValue(settings.MaxColor.ToVector4());
            parameters["RotateSpeed"].SetValue(
                new Vector2(settings.MinRotateSpeed, settings.MaxRotateSpeed));
            parameters["StartSize"].SetValue(
                new Vector2(settings.MinStartSize, settings.MaxStartSize));
            parameters["EndSize"].SetValue(
                new Vector2(settings.MinEndSize, settings.MaxEndSize));

            // Set the particle texture onto the effect.
            parameters["Texture"].SetValue(texture);

            // Choose which effect technique to use based on the particle settings.
            string techniqueName;

            // Only when both rotation limits are exactly zero does the system use the cheaper
            // non-rotating technique. Any nonzero value, even a negative one, selects
            // RotatingParticles.
            if ((settings.MinRotateSpeed == 0) && (settings.MaxRotateSpeed == 0))
                techniqueName = "NonRotatingParticles";
            else
                techniqueName = "RotatingParticles";

            particleEffect.CurrentTechnique = particleEffect.Techniques[techniqueName];
        }

        /// <summary>
        /// Updates the particle system.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Update refuses a null GameTime rather than failing later on the ElapsedGameTime
            // read.
            if (gameTime == null)
                throw new ArgumentNullException("gameTime");

            // currentTime is the clock that the spawn times stored in the particles are measured
            // against, and the shader receives it in Draw.
            currentTime += (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Retiring runs before freeing. Particles retired in this call are stamped with the
            // current drawCounter, so they get an age of 0 and are never freed in the same Update.
            RetireActiveParticles();
            FreeRetiredParticles();

            // If we let our timer go on increasing for ever, it would eventually
            // run out of floating point precision, at which point the particles
            // would render incorrectly. An easy way to prevent this is to notice
            // that the time value doesn't matter when no particles are being drawn,
            // so we can reset it back to zero any time the active queue is empty.

            if (firstActiveParticle == firstFreeParticle)
                currentTime = 0;

            // Retired particles store drawCounter stamps rather than times. Once the retired
            // region is empty, no stamp depends on the counter, so it can restart at zero.
            if (firstRetiredParticle == firstActiveParticle)
                drawCounter = 0;
        }

        /// <summary>
        /// Helper for checking when active particles have reached the end of
        /// their life. It moves old particles from the active area of the queue
        /// to the retired section.
        /// </summary>
        void RetireActiveParticles()
        {
            // The scan only covers uploaded particles, from firstActive up to firstNew. Particles
            // are in spawn order, so the first one that is still young ends the loop. For example,
            // with Duration 2s, Time 3.0 and currentTime 5.1, the age is 2.1, so that particle
            // retires.
            float particleDuration = (float)settings.Duration.TotalSeconds;

            while (firstActiveParticle != firstNewParticle)
            {
                // Is this particle old enough to retire?
                float particleAge = currentTime - particles[firstActiveParticle].Time;

                if (particleAge < particleDuration)
                    break;

                // Remember the time at which we retired this particle.
                particles[firstActiveParticle].Time = drawCounter;

                // Move the particle from the active to the retired queue.
                firstActiveParticle++;

                // Wraps the index back to the start of the ring, just as every other index does
                // when it advances.
                if (firstActiveParticle >= particles.Length)
                    firstActiveParticle = 0;
            }
        }

        /// <summary>
        /// Empties all four regions at once by making every index equal. The old entries remain in
        /// the array until AddParticle overwrites them. currentTime and drawCounter are left as
        /// they are.
        /// </summary>
        public void Reset()
        {
            firstActiveParticle = 0;
            firstFreeParticle = 0;
            firstNewParticle = 0;
            firstRetiredParticle = 0;
        }

        /// <summary>
        /// Helper for checking when retired particles have been kept around long
        /// enough that we can be sure the GPU is no longer using them. It moves
        /// old particles from the retired area of the queue to the free section.
        /// </summary>
        void FreeRetiredParticles()
        {
            // The age here counts Draw calls since retirement, not seconds. So if Draw is never
            // called, retired particles never return to the free region.
            while (firstRetiredParticle != firstActiveParticle)
            {
                // Has this particle been unused long enough that
                // the GPU is sure to be finished with it?
                int age = drawCounter - (int)particles[firstRetiredParticle].Time;

                // The GPU is never supposed to get more than 2 frames behind the CPU.
                // We add 1 to that, just to be safe in case of buggy drivers that
                // might bend the rules and let the GPU get further behind.
                if (age < 3)
                    break;

                // Move the particle from the retired to the free queue.
                firstRetiredParticle++;

                // Once a particle passes this point, its slot belongs to the free region and
                // AddParticle may overwrite it.
                if (firstRetiredParticle >= particles.Length)
                    firstRetiredParticle = 0;
            }
        }


        /// <summary>
        /// Draws the particle system.
        /// </summary>
        public void Draw()
        {
            // When the device loses the buffer's contents, the whole managed array is uploaded
            // again, so that the active particles reappear with their original data.
            if (vertexBuffer.IsContentLost)
            {
                vertexBuffer.SetData(particles);
            }

            // If there are any particles waiting in the newly added queue,
            // we'd better upload them to the GPU ready for drawing.
            if (firstNewParticle != firstFreeParticle)
            {
                // This step moves firstNewParticle up to firstFreeParticle. The draw below
                // therefore covers the newly added particles as well.
                AddNewParticlesToVertexBuffer();
            }

            // If there are any active particles, draw them now!
            if (firstActiveParticle != firstFreeParticle)
            {
                // Make sure the depth buffer writes are off
                SetParticleRenderStates(Game.GraphicsDevice.RenderState);

                // Go and set the effect parameters
                // Set an effect parameter describing the viewport size. This is needed
                // to convert particle sizes into screen space point sizes.
                effectViewportHeightParameter.SetValue(
                                    Game.GraphicsDevice.Viewport.Height);

                // Set an effect parameter describing the current time. All the vertex
                // shader particle animation is keyed off this value.
                effectTimeParameter.SetValue(currentTime);

                // Set the particle vertex buffer and vertex declaration.
                Game.GraphicsDevice.Vertices[0].SetSource(vertexBuffer,0,particleVertexSize);

                // The vertex source and declaration are set here because other rendering in the
                // frame may have changed them since the last particle draw.
                Game.GraphicsDevice.VertexDeclaration = vertexDeclaration;

                // Activate the particle effect.
                particleEffect.Begin();

                // Loop through the circular queue of particles
                foreach (EffectPass pass in particleEffect.CurrentTechnique.Passes)
                {
                    // Inside each pass, the active span is drawn either as one range or, when it
                    // wraps around the ring, as two.
                    pass.Begin();

                    if (firstActiveParticle < firstFreeParticle)
                    {
                        // In the unwrapped case, for example with active at 10 and free at 14,
                        // this draws 4 points starting at vertex 10.
                        Game.GraphicsDevice.DrawPrimitives(PrimitiveType.PointList, firstActiveParticle,
                                     firstFreeParticle - firstActiveParticle);
                    }
                    else
                    {
                        // If the active particles are all at the end of the circular queue
                        // and then wrap around to the beginning, we need to do two drawcalls.
                        Game.GraphicsDevice.DrawPrimitives(PrimitiveType.PointList, firstActiveParticle,
                                     particles.Length - firstActiveParticle);
                        // In the wrapped case, for example with Length 100, active at 90 and free
                        // at 5, the calls draw 10 points from 90 and then 5 points from 0. If free
                        // is at 0, there is nothing at the start of the ring, so the second call
                        // is skipped.
                        if (firstFreeParticle > 0)
                            Game.GraphicsDevice.DrawPrimitives(PrimitiveType.PointList, 0, firstFreeParticle);
                    }

                    // Every pass that is begun is ended before the next pass starts or before the
                    // effect itself ends.
                    pass.End();

                }

                // Only point sprites and depth writes are put back afterwards. The blend and alpha
                // test settings from SetParticleRenderStates stay in effect.
                particleEffect.End();
                // Make sure we don't break the rest of the rendering
                Game.GraphicsDevice.RenderState.PointSpriteEnable = false;
                // Depth writes are turned back on because SetParticleRenderStates switched them
                // off for the particles.
                Game.GraphicsDevice.RenderState.DepthBufferWriteEnable = true;
            }

            // The counter advances on every Draw call, even when nothing was drawn.
            // FreeRetiredParticles measures GPU safety in these ticks.
            drawCounter++;
        }

        /// <summary>
        /// Helper for uploading new particles from our managed
        /// array to the GPU vertex buffer.
        /// </summary>
        void AddNewParticlesToVertexBuffer()
        {
            // Offsets are in bytes and counts are in elements. For example, with new at 10 and
            // free at 14, 4 particles are written starting at byte 320.
            int stride = particleVertexSize;

            // NoOverwrite is possible because the new region never overlaps the active region,
            // which the GPU may still be reading.
            if (firstNewParticle < firstFreeParticle)
            {
                // If the new particles are all in one consecutive range,
                // we can upload them all in a single call.
                vertexBuffer.SetData(firstNewParticle * stride, particles,
                                     firstNewParticle,
                                     firstFreeParticle - firstNewParticle,
                                     stride, SetDataOptions.NoOverwrite);
            }
            else
            {
                // If the new particle range wraps past the end of the queue
                // back to the start, we must split them over two upload calls.
                vertexBuffer.SetData(firstNewParticle * stride, particles,
                                     firstNewParticle,
                                     particles.Length - firstNewParticle,
                                     stride, SetDataOptions.NoOverwrite);

                // This covers the wrapped remainder at the start of the ring, which is skipped
                // when firstFreeParticle is 0.
                if (firstFreeParticle > 0)
                {
                    // The part before the wrap has already been written at the end of the buffer.
                    // This call writes slots 0 up to firstFreeParticle.
                    vertexBuffer.SetData(0, particles,
                                         0, firstFreeParticle,
                                         stride, SetDataOptions.NoOverwrite);
                }
            }


            // Move the particles we just uploaded from the new to the active queue.
            firstNewParticle = firstFreeParticle;
        }


        /// <summary>
        /// Helper for setting the Particle system render states.
        /// </summary>
        void SetParticleRenderStates(RenderState renderState)
        {
            // PointSizeMax sets the largest point sprite the device may rasterize, in pixels.
            renderState.PointSpriteEnable = true;
            renderState.PointSizeMax = 256;

            // Enable alpha blending.
            renderState.AlphaBlendEnable = true;
            // The blend factors come from settings, so additive effects and ordinary alpha
            // blending share this one code path.
            renderState.AlphaBlendOperation = BlendFunction.Add;
            renderState.SourceBlend = settings.SourceBlend;
            renderState.DestinationBlend = settings.DestinationBlend;

            // Enable the alpha test.
            renderState.AlphaTestEnable = true;
            // An alpha test that passes only when alpha is greater than 0 discards fully
            // transparent texels. This keeps them out of the depth test and the blend.
            renderState.AlphaFunction = CompareFunction.Greater;
            renderState.ReferenceAlpha = 0;

            // Enable the depth buffer (so particles will not be visible through
            // solid objects like the ground plane), but disable depth writes
            // (so particles will not obscure other particles).
            renderState.DepthBufferEnable = true;
            // Depth testing stays on so that solid geometry hides particles. Depth writes are off
            // so that overlapping sprites do not cut holes in each other.
            renderState.DepthBufferWriteEnable = false;
        }

        /// <summary>
        /// Sets the particle system camera.
        /// </summary>
        public void SetCamera(Matrix view, Matrix projection)
        {
            // The camera only reaches the shader through these calls. A system whose SetCamera was
            // never called keeps whatever View and Projection the cloned effect already held.
            effectViewParameter.SetValue(view);
            effectProjectionParameter.SetValue(projection);
        }

        /// <summary>
        /// Adds a new particle to the system.
        /// </summary>
        public void AddParticle(Vector3 position, Vector3 velocity)
        {
            // One slot is always left empty, so the ring holds at most Length − 1 particles. When
            // the next slot would reach the retired region, the particle is silently dropped.
            int nextFreeParticle = firstFreeParticle + 1;
            if (nextFreeParticle >= particles.Length)
                nextFreeParticle = 0;
            if (nextFreeParticle == firstRetiredParticle)
            {
                return;
            }

            // Adjust the input velocity based on how much
            // this particle system wants to be affected by it.
            velocity *= settings.EmitterVelocitySensitivity;

            // Add in some random amount of horizontal velocity.
            float horizontalVelocity = MathHelper.Lerp(settings.MinHorizontalVelocity,
                                                       settings.MaxHorizontalVelocity,
                                                       (float)random.NextDouble());

            // The random horizontal speed is spread in a random direction in the XZ plane: cos
            // gives the X part and sin gives the Z part.
            double horizontalAngle = random.NextDouble() * MathHelper.TwoPi;

            // Zero input velocity, as the emitters below pass, still ends up with the random
            // horizontal and vertical parts from settings.
            velocity.X += horizontalVelocity * (float)Math.Cos(horizontalAngle);
            velocity.Z += horizontalVelocity * (float)Math.Sin(horizontalAngle);
            // Add in some random amount of vertical velocity.
            velocity.Y += MathHelper.Lerp(settings.MinVerticalVelocity,
                                          settings.MaxVerticalVelocity,
                                          (float)random.NextDouble());

            // Choose four random control values. These will be used by the vertex
            // shader to give each particle a different size, rotation, and color.
            // Random.Next(255) yields 0 to 254, so each of the four control bytes never reaches
            // 255.
            Color randomValues = new Color((byte)random.Next(255),
                                           (byte)random.Next(255),
                                           (byte)random.Next(255),
                                           (byte)random.Next(255));

            // Fill in the particle vertex structure.
            particles[firstFreeParticle].Position = position;
            particles[firstFreeParticle].Velocity = velocity;
            particles[firstFreeParticle].Random = randomValues;
            // The spawn time is taken from currentTime. RetireActiveParticles later compares it
            // with currentTime, and the shader animates from it.
            particles[firstFreeParticle].Time = currentTime;
            
            // The particle joins the new region and is uploaded on the next Draw.
            firstFreeParticle = nextFreeParticle;
        }

        /// <summary>
        /// Spawns count particles on a radius-5 ring in the XZ plane around position. Any that do
        /// not fit in the queue are dropped.
        /// </summary>
        public void UpdateFire(int count, Vector3 position)
        {
            for (int i = 0; i < count; ++i)
                AddParticle(RandomPointOnCircle() + position, Vector3.Zero);
        }
        
        private Vector3 RandomPointOnCircle()
        {
            // The angle is uniform over 0 to 2π. For example, an angle of π/2 gives (0, 0, 5).
            double angle = random.NextDouble() * Math.PI * 2;
            float x = (float)Math.Cos(angle);
            float z = (float)Math.Sin(angle);

            // Y is always 0, so the ring lies flat in the XZ plane.
            return new Vector3(x * 5, 0, z * 5);
        }

        /// <summary>
        /// Scatters particles at random points along the four edges of a rectangle centred on
        /// position, spanning ±sizeX in X and ±sizeY in Z. Each iteration fills two opposite edges,
        /// so one call attempts 2 × (countX + countY) particles.
        /// </summary>
        public void UpdateGlow(int countX, int countY, Vector3 position, float sizeX, float sizeY)
        {
            for (int i = 0; i < countX; ++i)
            {
                // One random offset is mirrored onto the opposite edge, so the two particles are
                // point-symmetric about position.
                float amt = MathHelper.Lerp(-sizeX, sizeX, (float)random.NextDouble());
                AddParticle(new Vector3(amt, 0, -sizeY) + position, Vector3.Zero);
                AddParticle(new Vector3(-amt, 0, sizeY) + position, Vector3.Zero);
            }

            // The same mirroring applies to the two edges that run along Z.
            for (int i = 0; i < countY; ++i)
            {
                float amt = MathHelper.Lerp(-sizeY, sizeY, (float)random.NextDouble());
                AddParticle(new Vector3(sizeX, 0, amt) + position, Vector3.Zero);
                AddParticle(new Vector3(-sizeX, 0, -amt) + position, Vector3.Zero);
            }
        }

        /// <summary>
        /// Places evenly spaced particles along the same rectangle edges, shifted by the wall-clock
        /// millisecond. The pattern slides one spacing per second.
        /// </summary>
        public void UpdateFrame(int countX, int countY, Vector3 position, float sizeX, float sizeY)
        {
            // For example, with sizeX 10 and countX 4, spanX is 5. A countX of 0 gives an infinite
            // float span but no iterations.
            float spanX = sizeX * 2 / countX;
            float spanY = sizeY * 2 / countY;

            // At 0 ms the X offsets are −10, −5, 0 and 5. At 500 ms the offset is 2.5, giving
            // −7.5, −2.5, 2.5 and 7.5.
            float offsetX = MathHelper.Lerp(0, spanX, (float)DateTime.Now.Millisecond / 1000);
            for (int i = 0; i < countX; ++i)
            {
                // Negating amt on the opposite edge makes the two edges drift in opposite
                // directions. Together with the Z edges, this makes the dots circulate in one
                // direction around the rectangle.
                float amt = offsetX + spanX * i - sizeX;
                AddParticle(new Vector3(amt, 0, -sizeY) + position, Vector3.Zero);
                AddParticle(new Vector3(-amt, 0, sizeY) + position, Vector3.Zero);
            }

            // The Z edges use the same millisecond fraction, so both sets of edges move in step.
            float offsetY = MathHelper.Lerp(0, spanY, (float)DateTime.Now.Millisecond / 1000);
            for (int i = 0; i < countY; ++i)
            {
                // The offsets run along Z from −sizeY + offsetY, in steps of spanY.
                float amt = offsetY + spanY * i - sizeY;
                AddParticle(new Vector3(sizeX, 0, amt) + position, Vector3.Zero);
                AddParticle(new Vector3(-sizeX, 0, -amt) + position, Vector3.Zero);
            }
        }
    }
}
