/*
 * Moves a teacher transform back and forth along local x and turns it with DOTween. Each Move call
 * steps x toward x plus move_speed. Rotate and Continue set StatusTeacher to Rotate while the turn
 * tweens and back to Move when it completes. Rotate flips the sign of move_speed, and Continue
 * derives it from the turn direction.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Teacher : MonoBehaviour
{
    public Transform teacher;
    public StatusTeacher StatusTeacher = StatusTeacher.Idle;
    public float move_speed;
    private float current_velocity;
    private float x;


    public void Move()
    {
        // current_velocity carries over between calls, so each step eases rather than jumps.
        x = Mathf.SmoothDamp(teacher.localPosition.x, teacher.localPosition.x + move_speed, ref current_velocity, Time.fixedDeltaTime);
        teacher.transform.localPosition = new Vector3(x, teacher.localPosition.y, teacher.localPosition.z);
    }

    public void Rotate(Vector3 direction, float limit)
    {
        StatusTeacher = StatusTeacher.Rotate;
        teacher.transform.DOLocalRotate(direction, 1, RotateMode.Fast).OnComplete(() =>
        {
            StatusTeacher = StatusTeacher.Move;
            // After the turn, x snaps to limit so walking restarts exactly at the edge.
            teacher.transform.localPosition = new Vector3(limit, teacher.localPosition.y, teacher.localPosition.z);
        });
        move_speed = -move_speed;

    }

    public void Continue(Vector3 direction)
    {
        StatusTeacher = StatusTeacher.Rotate;
        teacher.transform.DOLocalRotate(direction, 0.5f, RotateMode.Fast).OnComplete(() =>
        {
            StatusTeacher = StatusTeacher.Move;
        });

        // The sign of y picks the walk direction: y = -90 with move_speed 3 gives -3, and y = 0
        // gives +3, since Mathf.Sign(0) returns 1.
        move_speed = (Mathf.Sign(direction.y) * Mathf.Abs(move_speed));
    }
    public void InitPos(Vector3 pos)
    {
        teacher.transform.localPosition = pos;
    }

}
