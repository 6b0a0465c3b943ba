using Xunit;

// Mono's forms and GDI+ fail when several test threads create windows and fonts at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
