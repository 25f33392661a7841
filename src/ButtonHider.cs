public class ButtonHider : Identity
{
    public UnityEngine.GameObject target;

    public System.Collections.IEnumerator ToggleButton()
    {
        // The 0.2 s wait delays the toggle so it happens after the current press.
        yield return new UnityEngine.WaitForSeconds(0.2f);
        target.SetActive(!target.activeSelf);
    }
}
