/*
 * Scrolls one material's texture offset each frame so the ground appears to move, at a rate taken
 * from character speed, frame rate and floor scale.
 */
using UnityEngine;

public class animatedGroundTemp : MonoBehaviour {
  public int materialIndex = 0;
  Vector2 uvAnimationRate = new Vector2( 0.0f, 0.0f );
  public string textureName = "_MainTex";
  public float zSpeed = 1.0f;
  public float xSpeed = -0.04f;
  public float gameSpd = 1;
  public float characterSpeed = 4.44f;
  public float floorScale = 3100f;
  public int frameRate = 24;
  Vector2 uvOffset = Vector2.zero;
  void LateUpdate() {
    // Defaults give 4.44 * 24 / 3100 ≈ 0.034 per second; this overwrites any zSpeed set in the
    // inspector.
    zSpeed = characterSpeed * frameRate / floorScale;
    uvAnimationRate.x = gameSpd * zSpeed;
    uvAnimationRate.y = gameSpd * xSpeed;
    
    // Only x wraps back to 0 once it reaches -1.
    if( uvOffset.x <= -1.0f ) 
    {
      uvOffset.x = 0.0f;
    }
    uvOffset += (-1.0f * uvAnimationRate * Time.deltaTime);
    
    if( renderer.enabled )
    {
      renderer.materials[materialIndex].SetTextureOffset( textureName, uvOffset );
    }
  }
}
