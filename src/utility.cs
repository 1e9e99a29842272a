/*
 * Spins the object about its y axis and pulses its uniform scale.
 */
using UnityEngine;

public class utility : MonoBehaviour {
	private Vector3 scale1;//исходный размер
	public float rotateSpeed = 4.0f;//скорость вращения
	public float scaleSpeed = 2.0f;//скорость увеличения и уменьшения
	void Start () {
		scale1 = transform.localScale;
	}
	
	void FixedUpdate () {
		transform.Rotate(0,rotateSpeed,0);//вращается вокруг себя
		// PingPong makes the scale rise and fall between the starting x scale and 0.5 above it; y
		// and z also use the x base.
		float scale2 = Mathf.PingPong(Time.fixedTime*scaleSpeed, 0.5f)+scale1.x;//просто увеличение и уменьшение
		transform.localScale = new Vector3(scale2,scale2,scale2);
	}
}
