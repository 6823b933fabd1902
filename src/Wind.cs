/*
 * Drives a Cloth's wind in cycles. During the first duration seconds, the configured accelerations
 * apply only while the mesh bounds' center lies inside the min_center to max_center box. From
 * duration to twice duration, none apply, and after that the timer resets and the component
 * disables itself.
 */
using System;
using System.Linq;

using UnityEngine;

[RequireComponent(typeof(Cloth))]
public class Wind : MonoBehaviour
{
	public  float   duration = 3f;
	public  Vector3 external_force;
  public  Vector3 random_force;
  public Vector3 max_center;
  public Vector3 min_center;

	private double  time;
	private Cloth   cloth;
  private SkinnedMeshRenderer mesh;

	void Start()
	{
		cloth = GetComponent<Cloth> ();
		mesh  = GetComponent<SkinnedMeshRenderer> ();
	}

	void Update()
	{
		time += Time.deltaTime;
		var ext = Vector3.zero;
		var ran = Vector3.zero;

		var cmax = Vector3.Max(mesh.bounds.center, max_center);
    var cmin = Vector3.Min(mesh.bounds.center, min_center); 

    // Max and Min pick values per axis, so cmax equals max_center and cmin equals min_center only
    // when every axis of the center lies within the box, allowing a tolerance of 1e-5.
    Func<Vector3, Vector3, bool> is_equal = (l, r) => {
      var e =0.00001;
      return Vector3.Distance(l, r) < e;
    };
    if (time < duration &&
        is_equal (cmax, max_center) &&
        is_equal (cmin, min_center)) {
      ext = external_force;
      ran = random_force;
    } else if (duration * 2 < time) {
      time = 0;
      enabled = false;
		}

		cloth.externalAcceleration = ext;
		cloth.randomAcceleration   = ran;
  }
}
