/*
 * When a collider tagged "Player" enters, asks the RandomDialog instance to play a dialog with -1
 * and keeps the returned value.
 */
using UnityEngine;

public class DialogTrigger : MonoBehaviour
{
    int CurrentDialog;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            CurrentDialog = RandomDialog.Instance.PlayDialog(-1);
        }
    }
}
