/* Stand-in for the Windows imm32.dll: the five input-method calls PhisCtrlPubMethod makes,
   answering that no input method is open, so SetImeHalf changes nothing. */

/* No input context. */
void *ImmGetContext(void *hwnd)
{
    return 0;
}

/* The input method is closed. */
int ImmGetOpenStatus(void *himc)
{
    return 0;
}

/* Half-width, no sentence mode. */
int ImmGetConversionStatus(void *himc, int *conversion, int *sentence)
{
    *conversion = 0;
    *sentence = 0;
    return 1;
}

/* No hotkey is simulated. */
int ImmSimulateHotKey(void *hwnd, int hotkey)
{
    return 0;
}

/* There is no context to release. */
int ImmReleaseContext(void *hwnd, void *himc)
{
    return 1;
}
