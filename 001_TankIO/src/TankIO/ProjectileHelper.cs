using UnityEngine;

namespace TankIO
{
    public static class ProjectileHelper
    {
        /// <summary>
        /// Moves a projectile one step along its ballistic path: gravity (signed, along y) acts on
        /// the velocity, and the position moves by the exact distance covered during deltaTime.
        /// </summary>
        public static void UpdateProjectile(ref Vector3 position, ref Vector3 velocity, float gravity, float deltaTime)
        {
            position.x += velocity.x * deltaTime;
            position.y += velocity.y * deltaTime + 0.5f * gravity * deltaTime * deltaTime;
            position.z += velocity.z * deltaTime;
            velocity.y += gravity * deltaTime;
        }
    }
}
