// Callback with no arguments and no result, used for popup, loading and store events.
public delegate void ED_Void();
